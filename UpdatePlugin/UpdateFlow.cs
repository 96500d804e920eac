/*
 * Exposes one eagerly created UpdateFlow through the static ins property, built by the static
 * initializer before first use.
 */
namespace Zenterix.UpdatePlugin
{
    public class UpdateFlow
    {
        private static UpdateFlow _ins = new UpdateFlow();
        public static UpdateFlow ins
        {
            get
            {
                return _ins;
            }
        }

        private readonly string _base64UpdateInfo;
        public UpdateFlow()
        {
        }

        private void init(string _base64UpdateInfo)
        {

        }

        private void start()
        {
            
        }


    }
}
