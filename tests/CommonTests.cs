using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using BraviVel;
using Xunit;

namespace RTE.Tests
{
    public class CommonTests
    {
        const long KB = 1024L, MB = KB * KB, GB = MB * KB, TB = GB * KB;

        [Fact]
        public void SizeAndSpeedTextAtEachUnitBoundary()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                Assert.Equal(new[] { "1023 Bytes", "1.0 KB", "1,024.0 KB", "1.0 MB", "1.0 GB", "1.0 TB" },
                    new[] { KB - 1, KB, MB - 1, MB, GB, TB }.Select(Common.FormatNumber));
                Assert.Equal(new[] { "", "512.5 Bytes/s", "1.0 KB/s", "1.0 MB/s", "1.0 GB/s", "2.0 TB/s" },
                    new[] { double.NaN, 512.5, KB, MB, GB, 2.0 * TB }.Select(Common.FormatSpeed));
                Assert.Equal(new[] { "0 KB", "1 KB", "1.5 KB", "1.0 MB", "1.0 GB", "1.0 TB" },
                    new[] { 0L, 1L, 1536L, MB, GB, TB }.Select(s => Common.FormatFileSize(s, true)));
                Assert.Equal(new[] { "1,023.00 bytes", "1.50 KB", "1.00 MB", "1.00 GB", "1.00 TB" },
                    new[] { KB - 1, 1536L, MB, GB, TB }.Select(s => Common.FormatFileSize(s, false)));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void SizeTextBackToBytes()
        {
            Assert.Equal(new[] { 0L, 7L, 12 * KB, 3 * MB, 2 * GB, 5 * TB },
                new[] { "", "7 XB", "12 KB", "3 MB", "2 GB", "5 TB" }.Select(Common.GetFileSizeFromHumanReadable));
        }

        [Fact]
        public void ReplaceFirstChangesOnlyTheFirstMatch()
        {
            Assert.Equal("b-a", Common.ReplaceFirst("a-a", "a", "b"));
            Assert.Equal("a-a", Common.ReplaceFirst("a-a", "c", "b"));
            Assert.Equal("a-a", Common.ReplaceFirst("a-a", null, "b"));
        }

        [Fact]
        public void ToStringAndFromStringUseTheTypesConverter()
        {
            Assert.Null(Common.ToString(null));
            Assert.Equal("42", Common.ToString(42));
            Assert.Equal(42, Common.FromString("42", typeof(int)));
        }
    }
}
