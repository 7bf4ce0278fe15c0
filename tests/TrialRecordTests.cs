using System;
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
    }
}
