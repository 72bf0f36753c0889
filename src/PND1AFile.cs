/*
 * Reuses every PND1File field and line parser unchanged, adding no members.
 */
namespace solmetix
{
    class PND1AFile : PND1File
    {
    }
}
