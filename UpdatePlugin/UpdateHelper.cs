/*
 * Declares UpdateHelper, a public class with only a parameterless constructor.
 */
namespace Zenterix.UpdatePlugin
{
    public class UpdateHelper
    {
        public UpdateHelper()
        {
        }

    }
}
