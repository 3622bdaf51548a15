/*
 * Holds an operation's outcome: a success flag, and a message that callers show when it fails.
 */
namespace ALVOVIA.BLL
{
    public partial class OpResult
    {
        public bool success;
        public string msg;
    }
}
