/*
 * Holds a schema's name and its list of info strings; neither property checks its value.
 */
using System.Collections.Generic;

namespace FenleNix.fastJSON
{
    public sealed class DatasetSchema
    {
        public List<string> Info
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }
    }
}
