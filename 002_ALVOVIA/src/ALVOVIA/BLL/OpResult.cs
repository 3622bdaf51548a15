namespace ALVOVIA.BLL
{
    public class OpResult
    {
        public bool success;
        public string msg;
    }
}
