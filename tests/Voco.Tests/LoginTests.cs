/*
 * Exercises the login layer in two parts. LoginWrapper is set up by InitWrapperEx, then driven by
 * a login call, and reports outcomes only through its OnLoginSuccess, OnLoginFailed and OnJumpUrl
 * events. LoginSetting keeps the remember and auto-login flags and the saved account list in a
 * JSON file, and each test reloads that file to check what was written. The last two tests feed
 * JSON replies to VerifyWndJsCallBack and watch whether it raises EventNextAction. Every assertion
 * follows its call directly, so the events must fire before each request returns.
 */
using System.Collections.Generic;
using System.IO;
using PelreDor.H5;
using PelreDor.Setting;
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

            // The uid arrives as a string. Parsing it as a long and requiring it to be above zero
            // checks that it is a numeric id. The parse also throws if the event never fired and
            // sUid is still null.
            Assert.True(long.Parse(sUid) > 0);
            // A successful login leaves a one-time password available, and Logout must clear it,
            // so GetOTP goes back to null.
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

            // Both login paths, account-password and mobile, get an empty credential. Each must
            // raise one failure with a non-empty description, which gives the count of 2 and no
            // success.
            wrapper.SendLoginRequest("alice", "");
            wrapper.SendMobileLoginReq("008613800000000", "", "");

            Assert.False(bSuccess);
            Assert.Equal(2, failures.Count);
            Assert.All(failures, d => Assert.False(string.IsNullOrEmpty(d)));
        }

        [Fact]
        public void WrapperAsksForVerificationWhenThePasswordDiffersFromTheFirst()
        {
            var wrapper = new LoginWrapper();
            int iSuccess = 0;
            string sUrl = null;
            wrapper.OnLoginSuccess += (type, action, yyid, passport, uid) => iSuccess++;
            // The jump URL arrives Base64-encoded and is decoded as UTF-8 text before it is
            // checked.
            wrapper.OnJumpUrl += (type, url) => sUrl = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(url));
            wrapper.InitWrapperEx("1.0.0.0", "app", "secret", true, false, true);

            // The first password for carol succeeds. The second call, with a different password,
            // must not log in again but must point to a page whose URL names the account, so the
            // success count stays at 1.
            wrapper.SendLoginRequest("carol", "first");
            wrapper.SendLoginRequest("carol", "other");

            Assert.Equal(1, iSuccess);
            Assert.Contains("account=carol", sUrl);
        }

        [Fact]
        public void LoginSettingSavesAccountsAndFlagsAndReadsThemBack()
        {
            // The random folder does not exist yet, so Load starts from defaults and Save has to
            // create the folder before the file can be read back. The folder is removed at the
            // end.
            string sFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "LoginSetting.json");
            var setting = LoginSetting.Load(sFile);
            setting.Remember = true;
            setting.AutoLogin = true;
            setting.AutoLoginUid = 7;
            setting.LoginType = "UP_Password";
            // Uid 5 is written twice. The second update replaces bob's password with b2 in place,
            // so bob stays ahead of alice and no duplicate record is added.
            setting.UpdateLoginRecord(5, "UP_Password", new LocalLoginRecord { UserAccount = "bob", Password = "b" });
            setting.UpdateLoginRecord(7, "UP_Password", new LocalLoginRecord { UserAccount = "alice", Password = "a" });
            setting.UpdateLoginRecord(5, "UP_Password", new LocalLoginRecord { UserAccount = "bob", Password = "b2" });
            setting.Save();

            var read = LoginSetting.Load(sFile);
            Assert.True(read.Remember);
            // CanAutoLogin needs both AutoLogin and the saved AutoLoginUid, here 7, to come back
            // from the file.
            Assert.True(read.CanAutoLogin());
            Assert.Equal("UP_Password", read.LoginType);
            Assert.Equal(new[] { "bob", "alice" }, read.Records.ConvertAll(r => r.UserAccount));
            Assert.Equal("b2", read.Records[0].Password);

            // Removing bob by account name moves alice to index 0, and FindUserAccountIndex gives
            // -1 for an account that is no longer listed.
            read.RemoveRecord("bob");
            read.Save();
            var after = LoginSetting.Load(sFile);
            Assert.Equal(-1, after.FindUserAccountIndex("bob"));
            Assert.Equal(0, after.FindUserAccountIndex("alice"));
            Directory.Delete(Path.GetDirectoryName(sFile), true);
        }

        [Fact]
        public void LoginSettingLogoutStopsAutoLoginButKeepsTheChoice()
        {
            string sFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "LoginSetting.json");
            var setting = LoginSetting.Load(sFile);
            setting.AutoLogin = true;
            setting.AutoLoginUid = 7;
            // No Save follows ResetAutoLogin, yet the reload sees its effect, so it writes the
            // file itself. It keeps the AutoLogin choice while CanAutoLogin turns false.
            setting.ResetAutoLogin();

            var read = LoginSetting.Load(sFile);
            Assert.True(read.AutoLogin);
            Assert.False(read.CanAutoLogin());
            Directory.Delete(Path.GetDirectoryName(sFile), true);
        }

        [Fact]
        public void LoginSettingUnreadableFileGivesDefaults()
        {
            string sFile = Path.GetTempFileName();
            // Invalid JSON must not make Load throw; it falls back to defaults, with no records
            // and no auto-login.
            File.WriteAllText(sFile, "{ not json");
            var setting = LoginSetting.Load(sFile);
            Assert.False(setting.CanAutoLogin());
            Assert.Empty(setting.Records);
            File.Delete(sFile);
        }

        [Fact]
        public void VerifyReplyWithAuthIdRaisesNextAction()
        {
            var callBack = new VerifyWndJsCallBack();
            string sAuthId = null, sPageType = null;
            callBack.EventNextAction += (authId, pageType) => { sAuthId = authId; sPageType = pageType; };

            // The reply nests returnCode and the authId under param. The event receives that
            // authId together with the top-level pageType.
            callBack.HYUDBVerifySDKCallback("{\"pageType\":\"sendCode\",\"param\":{\"returnCode\":0,\"data\":{\"authId\":\"a1\"}}}");

            Assert.Equal("a1", sAuthId);
            Assert.Equal("sendCode", sPageType);
        }

        [Theory]
        [InlineData("{ not json")]
        [InlineData("{\"pageType\":\"sendCode\",\"param\":{\"data\":{\"authId\":\"\"}}}")]
        public void VerifyReplyMalformedOrIncompleteIsIgnored(string sReply)
        {
            var callBack = new VerifyWndJsCallBack();
            bool bRaised = false;
            callBack.EventNextAction += (authId, pageType) => bRaised = true;

            callBack.HYUDBVerifySDKCallback(sReply);

            Assert.False(bRaised);
        }
    }
}
