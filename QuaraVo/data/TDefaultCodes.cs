/*
 * Declares TDefaultCodes as an empty class with no members.
 */
namespace QuaraVo.data
{
    public class TDefaultCodes
    {
    }
}
