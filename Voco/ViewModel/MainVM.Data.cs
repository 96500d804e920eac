namespace Voco.ViewModel
{
    /// <summary>
    /// The room data: created with MainVM, loaded for the signed-in user (uid 0 clears it).
    /// </summary>
    public partial class MainVM
    {
        public AllDataVM DataVM { get; } = new AllDataVM();

        partial void InitData()
        {
            DataVM.Init(this);
        }

        partial void OnUserInit(long uid)
        {
            DataVM.DoUserInit(uid);
        }
    }
}
