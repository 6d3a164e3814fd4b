namespace DiffMatchPatch1
{
    /**
 * Class representing one diff operation.
 */
    public enum Operation : int
    {
        /// <summary>
        /// Values are ordered DELETE, INSERT, EQUAL, so their integer values are 0, 1 and 2.
        /// </summary>
        DELETE,
        INSERT,
        EQUAL
    }

}
