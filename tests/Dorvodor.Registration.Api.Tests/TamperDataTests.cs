/*
 * Tests check clock tamper detection against the limits in the app config that InitializeNewApp
 * writes: a two-hour startup setback and a five-minute connected drift.
 */
using Dorvodor.Registration.Api.Model.Serializable;
using System;
using Xunit;

namespace Dorvodor.Registration.Api.Tests
{
    public class TamperDataTests
    {
        [Fact]
        public void AClockSetBackPastTheLimitIsAFaultAtTheNextStart()
        {
            var appId = TestSupport.InitializeNewApp();

            // A saved server time one hour ahead is within the two-hour limit, but five hours
            // ahead is past it.
            TestSupport.Write(appId, "TamperData.xml", new FieldsTamperData { AppId = appId, ServerTime = DateTime.UtcNow.AddHours(1) });
            RegistrationAccess.Initialize(appId, new Version(1, 0));
            Assert.False(RegistrationAccess.ClockErrorAtStartup);

            TestSupport.Write(appId, "TamperData.xml", new FieldsTamperData { AppId = appId, ServerTime = DateTime.UtcNow.AddHours(5) });
            RegistrationAccess.Initialize(appId, new Version(1, 0));
            Assert.True(RegistrationAccess.ClockErrorAtStartup);
        }

        [Fact]
        public void ADriftPastTheLimitIsAFaultThatClearsOnlyWhenTheClocksAgree()
        {
            var appId = TestSupport.InitializeNewApp();
            var serverTime = DateTime.UtcNow.AddMinutes(30);

            // A server time 30 minutes off is past the five-minute limit.
            TamperData.Instance.RecordServerTime(serverTime);
            Assert.True(TamperData.Instance.ClockFault);
            Assert.Equal(serverTime, TamperData.Instance.ServerTime);

            // A time 30 minutes behind still disagrees with the local clock, so the fault stays.
            Assert.False(TamperData.Instance.AttemptToClearFault(DateTime.UtcNow.AddMinutes(-30)));
            Assert.True(RegistrationAccess.ClockErrorAtStartup);

            using (TestSupport.StartHost())
            {
                // With the host running, the clocks agree, and the cleared fault is saved to the
                // file.
                Assert.True(RegistrationAccess.AttemptToClearClockTamper());
            }
            Assert.False(RegistrationAccess.ClockErrorAtStartup);
            Assert.False(TestSupport.Read<FieldsTamperData>(appId, "TamperData.xml").ClockFault);
        }
    }
}
