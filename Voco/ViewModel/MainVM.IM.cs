namespace Voco.ViewModel
{
    /// <summary>
    /// Private chat and favourites: created with MainVM, loaded for the signed-in user (uid 0
    /// clears them).
    /// </summary>
    public partial class MainVM
    {
        public IMVM IMVM { get; } = new IMVM();
        public FavoriteVM FavoriteVM { get; } = new FavoriteVM();

        /// <summary>
        /// Once NetworkServer is made (Init).
        /// </summary>
        private void InitIM()
        {
            IMVM.Init(this);
            FavoriteVM.Init(this);
        }

        /// <summary>
        /// After a sign-in or sign-out, on the UI thread.
        /// </summary>
        private void OnUserInitIM(long uid)
        {
            IMVM.DoUserInit(uid);
            FavoriteVM.DoUserInit(uid);
        }
    }
}
