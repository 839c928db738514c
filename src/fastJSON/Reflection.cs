namespace FenleNix.fastJSON
{
    internal sealed class Reflection
    {
        /// <summary>
        /// Takes the object and returns the member's value.
        /// </summary>
        public delegate object GenericGetter(object obj);
    }
}
