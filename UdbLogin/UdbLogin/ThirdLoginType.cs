/*
 * Numbers the third-party login kinds with fixed codes: 0 to 5 run consecutively, then a gap to
 * 20.
 */
namespace UdbLogin
{
    public enum ThirdLoginType
    {
        zenterixThirdLoginGG = 0,
        zenterixThirdLoginFB = 1,
        zenterixThirdLoginTW = 2,
        zenterixThirdLoginWX = 3,
        zenterixThirdLoginQQ = 4,
        zenterixThirdLoginWB = 5,
        zenterixThridLoginYY = 20
    }
}
