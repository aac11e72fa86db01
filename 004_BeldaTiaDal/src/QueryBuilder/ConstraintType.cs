/*
 * Sets how a constraint joins the previous one, or opens or closes a group.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    public enum ConstraintType
    {
        And,
        Or,
        AndParenthesis,
        OrParenthesis,
        CloseParenthesis
    }
}
