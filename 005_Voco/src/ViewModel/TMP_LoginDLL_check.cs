// TEMPORARY compile check only (deleted again)
using System; using System.Collections.Generic; using System.Windows;
namespace PelreDor { public class LoginDLL {
 public static void ShowLogin(Window parent){} public static void SetFuncLogin(Action<bool, long> call){} public static void SetFuncPreLogout(Action call){}
 public static void SetKickOffCallBack(Action<long, int,string > call){} public static void Init(String sVersion, bool bDevEnv, bool bAutoLogin = true,int iCalledFrom=-1){}
 public static KeyValuePair<int, String> GetOTP()=>default; public static void Logout(){} public static void SetFuncSendToServer(Action<long, String> call){}
 public static void RecvServerRsp(long lReqId, String sDataBase64){} public static void SetFuncLogInfo(Action<string, string> call){} public static void WSConnectStateChagne(bool b){} public static void KickOff(long Uri, string base64){} } }
