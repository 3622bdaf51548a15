/*
 * Keeps one shared header controller with its header view, account buttons, task board and plain
 * integer fields, and exposes the header view's name and score labels.
 * TasksViewController.ReLoader writes the current account's score into its label.
 * MissionViewController only stores an auto-bind flag.
 */
using UIKit;

namespace ALVOVIA
{
	/// <summary>
	/// The header over the screens: the account's name, score and portrait, and the register flow's marks.
	/// </summary>
	public class MGHeaderViewController : UIViewController
	{
		static MGHeaderViewController defaultInstance;

		public static MGHeaderViewController DefaultInstance()
		{
			// The first call creates the instance, and every later call returns that same one.
			return defaultInstance ?? (defaultInstance = new MGHeaderViewController());
		}

		public MGHeaderView mheaderView = new MGHeaderView();
		public UIImageView AccountImageView = new UIImageView();
		public UIButton maccount1Btn = new UIButton();
		public UIButton maccount2Btn = new UIButton();
		public UIView mpinv = new UIView();
		public TasksViewController mtaskBoardViewController = new TasksViewController();
		public int wan;
		public int wan_11;
		public int wan2;
		public int warn;
		public int SubmitTaskNum;
		public int mregisterstack;

		public UILabel AccountNameLabel { get { return mheaderView.name; } }

		public UILabel AccountIntegralLabel { get { return mheaderView.creadit; } }
	}

	public class MGHeaderView : UIView
	{
		public UILabel name = new UILabel();
		public UILabel creadit = new UILabel();
	}

	/// <summary>
	/// The task board: reloading shows the account's current score.
	/// </summary>
	public class TasksViewController : UIViewController
	{
		public UILabel lblScore = new UILabel();

		public void ReLoader(object sender, System.EventArgs e)
		{
			var account = App.Instance.game_account;
			// With no account, the label is emptied rather than left showing an earlier score.
			lblScore.Text = account == null ? "" : account.account_score;
		}
	}

	public class TaskViewController : TasksViewController
	{
	}

	public class MissionViewController : UIViewController
	{
		public bool AutoBind;

		public void AutoBindRef(bool bind)
		{
			AutoBind = bind;
		}
	}
}
