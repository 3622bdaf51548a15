using System;
using System.Linq.Expressions;

namespace SQLite
{
	[Flags]
	public enum CreateFlags
	{
		None                =    0,
		ImplicitPK          =    1,    // create a primary key for field called 'Id' (Orm.ImplicitPkName)
		ImplicitIndex       =    2,    // create an index for fields ending in 'Id' (Orm.ImplicitIndexSuffix)
		
		/// <summary>
		/// AllImplicit is ImplicitPK | ImplicitIndex (1 | 2). New flags need unused powers of two,
		/// such as 8.
		/// </summary>
		AllImplicit         =    3,    // do both above

		AutoIncPK           =    4     // force PK field to be auto inc
	}

	
	public static class Orm
	{
		public const int DefaultMaxStringLength = 140;
		public const string ImplicitPkName = "Id";
		public const string ImplicitIndexSuffix = "Id";
	}
}
