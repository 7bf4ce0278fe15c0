using System;
using System.IO;
using Ralrinia.DevSuite.Components;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RTE.Tests
{
    public class TrialRecordTests
    {
        [Fact]
        public void NewRecordRunsThirtyDaysAndAClockSetBackRestartsThem()
        {
            Version version = new Version(1, 0, 0, 0);
            Qdscj fresh = new Qdscj("RTE", version, DateTime.Now);
            Assert.Equal(DateTime.Now.Date.AddDays(30), fresh.ExpirationDate.Date);
            Assert.False(fresh.IsExpired);
            Assert.False(fresh.IsTimeLapse);

            Qdscj ahead = new Qdscj("RTE", version, DateTime.Now.AddDays(10));
            Assert.True(ahead.IsTimeLapse);
            ahead.Update(version);
            Assert.False(ahead.IsTimeLapse);
            Assert.Equal(DateTime.Now.Date.AddDays(30), ahead.ExpirationDate.Date);
        }

        [Fact]
        public void ARecordIsReadWholeFromAStreamThatGivesItInPieces()
        {
            MemoryStream written = new MemoryStream();
            QStreamHelper.Write("RTE", written);
            QStreamHelper.Write(new Version(1, 2, 3, 4), written);
            Stream pieces = new OneByteStream(written.ToArray());
            Assert.Equal("RTE", QStreamHelper.ReadString(pieces));
            Assert.Equal(new Version(1, 2, 3, 4), QStreamHelper.ReadVersion(pieces));
        }

        // Returns at most one byte a read, as a pipe or network stream may.
        private sealed class OneByteStream : MemoryStream
        {
            public OneByteStream(byte[] data) : base(data) { }

            public override int Read(byte[] buffer, int offset, int count)
            {
                return base.Read(buffer, offset, Math.Min(count, 1));
            }
        }
    }
}
