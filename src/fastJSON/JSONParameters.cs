/*
 * Holds serializer option flags with their defaults; FixValues turns UsingGlobalTypes off when
 * UseExtensions is off, so after it runs UsingGlobalTypes can be true only if UseExtensions is.
 */
namespace FenleNix.fastJSON
{
    public sealed class JSONParameters
    {
        public bool UseOptimizedDatasetSchema = true;
        public bool UseFastGuid = true;
        public bool SerializeNullValues = true;
        public bool UseUTCDateTime = true;
        public bool ShowReadOnlyProperties = false;
        public bool UsingGlobalTypes = true;
        public bool IgnoreCaseOnDeserialize = false;
        public bool EnableAnonymousTypes = false;
        public bool UseExtensions = true;
        public bool UseEscapedUnicode = true;

        public void FixValues()
        {
            if (UseExtensions == false)
            {
                UsingGlobalTypes = false;
            }
        }
    }
}
