/*
 * Declares an empty public class, with no members, in RWData.
 */
namespace RWData
{
    public class PlaceholderType
    {
    }
}
