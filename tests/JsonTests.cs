using FenleNix.fastJSON;
using Xunit;

namespace Tests
{
    public class JsonTests
    {
        [Fact]
        public void FixValuesTurnsGlobalTypesOffWithoutExtensions()
        {
            JSONParameters parameters = new JSONParameters { UseExtensions = false };
            parameters.FixValues();

            Assert.False(parameters.UsingGlobalTypes);
        }
    }
}
