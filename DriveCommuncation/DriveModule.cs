/*
 * Declares a public class with no state and a constructor that does nothing.
 */
namespace DriveCommuncation
{
    public class VELDAVOCommunicate
    {
        public VELDAVOCommunicate()
        {

        }
    }
}
