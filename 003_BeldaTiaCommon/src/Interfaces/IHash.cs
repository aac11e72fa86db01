/*
 * Turns an input string into a hash, returned as a string.
 */
namespace BeldaTia.Common.Interfaces
{
    public interface IHash
    {
        string ComputeHash(string input);
    }
}
