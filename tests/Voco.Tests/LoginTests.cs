using System.Collections.Generic;
using UdbLogin;
using Xunit;

namespace Voco.Tests
{
    public class LoginTests
    {
        [Fact]
        public void WrapperRaisesSuccessForGoodCredentials()
        {
            var wrapper = new LoginWrapper();
            string sUid = null;
            wrapper.OnLoginSuccess += (type, action, yyid, passport, uid) => sUid = uid;
            wrapper.InitWrapperEx("1.0.0.0", "app", "secret", true, false, true);

            wrapper.SendLoginRequest("alice", "pwd");

            Assert.True(long.Parse(sUid) > 0);
            Assert.NotNull(wrapper.GetOTP());
            wrapper.Logout();
            Assert.Null(wrapper.GetOTP());
        }

        [Fact]
        public void WrapperRaisesFailureForEmptyPassword()
        {
            var wrapper = new LoginWrapper();
            var failures = new List<string>();
            bool bSuccess = false;
            wrapper.OnLoginSuccess += (type, action, yyid, passport, uid) => bSuccess = true;
            wrapper.OnLoginFailed += (type, desc, code) => failures.Add(desc);
            wrapper.InitWrapperEx("1.0.0.0", "app", "secret", true, false, true);

            wrapper.SendLoginRequest("alice", "");
            wrapper.SendMobileLoginReq("008613800000000", "", "");

            Assert.False(bSuccess);
            Assert.Equal(2, failures.Count);
            Assert.All(failures, d => Assert.False(string.IsNullOrEmpty(d)));
        }

        [Fact]
        public void WrapperRaisesKickOffForSignedInUser()
        {
            var wrapper = new LoginWrapper();
            string sLoginUid = null, sKickUid = null;
            wrapper.OnLoginSuccess += (type, action, yyid, passport, uid) => sLoginUid = uid;
            wrapper.OnKickOff += (uid, type, tip) => sKickUid = uid;
            wrapper.InitWrapperEx("1.0.0.0", "app", "secret", true, false, true);

            wrapper.SendCreditLoginReq(42, "UP_Password");
            wrapper.KickOff(10220052, System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("password changed")));

            Assert.Equal("42", sLoginUid);
            Assert.Equal("42", sKickUid);
            Assert.Null(wrapper.GetOTP());
        }
    }
}
