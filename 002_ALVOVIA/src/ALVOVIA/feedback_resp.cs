/*
 * Response model with no members besides its parameterless constructor.
 */
namespace ALVOVIA
{
	public class feedback_resp
	{
		public feedback_resp()
		{			
		}
		
	}
}
