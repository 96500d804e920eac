/*
 * Pairs a StateType with its payload; AudioService sets the payload to an int for volume and link
 * statistics and leaves it unset for login results.
 */
namespace Voco.Shared.Audio
{
    public class AudioState
    {
        public StateType state
        {
            get;
            set;
        }

        public object data
        {
            get;
            set;
        }
    }
}
