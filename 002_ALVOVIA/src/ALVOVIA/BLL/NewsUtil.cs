/*
 * Declares an empty class that has only a parameterless constructor.
 */
using ALVOVIA.WebApi;
using ALVOVIA.Model;
using ALVOVIA.Data;
using ALVOVIA;

namespace ALVOVIA.BLL
{
    public class NewsUtil
    {
        public NewsUtil()
        {
        }
    }
}
