/*
 * User profile record; every property carries a MatchParent name equal to its own name except
 * NEW_ID, and all are strings except the numeric USER_ID.
 */
namespace MivaRio.Models
{
    public class mProfile
    {
		public mProfile()
		{ }

		[AppGlobals.MatchParent("USER_ID")]
		public int USER_ID { get; set; }
		[AppGlobals.MatchParent("USER_NAME")]
		public string USER_NAME { get; set; }
		[AppGlobals.MatchParent("MEMBER_CODE")]
		public string MEMBER_CODE { get; set; }
		[AppGlobals.MatchParent("NAME")]
		public string NAME { get; set; }
		/// <summary>
		/// The attribute name IDENTITY_NO differs from the property name NEW_ID, so renaming either
		/// must not assume the two match.
		/// </summary>
		[AppGlobals.MatchParent("IDENTITY_NO")]
		public string NEW_ID { get; set; }
		[AppGlobals.MatchParent("ADDRESS")]
		public string ADDRESS { get; set; }
		[AppGlobals.MatchParent("EMAIL")]
		public string EMAIL { get; set; }
		[AppGlobals.MatchParent("POSITION")]
		public string POSITION { get; set; }
		[AppGlobals.MatchParent("STATE_CODE")]
		public string STATE_CODE { get; set; }
		[AppGlobals.MatchParent("MOBILE_NO")]
		public string MOBILE_NO { get; set; }
		[AppGlobals.MatchParent("GPSTAKEN")]
		public string GPSTAKEN { get; set; }
	}
}
