/*
 * Declares a public helper class whose only member is an empty constructor.
 */
namespace RWCommnucation
{
    public class RWCommunicationHelper
    {
        public RWCommunicationHelper()
        {

        }
    }
}
