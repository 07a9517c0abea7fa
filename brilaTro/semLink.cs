/*
 * Holds a link string together with three pieces of surrounding context text: contextIn,
 * contextLeft and contextRight.
 */
namespace brilaTro
{
     public class semLink
	{
		public semLink(string lnk, string contextIn, string contextLeft, string contextRight)
		{
			link = lnk; this.contextLeft = contextLeft;
			this.contextIn = contextIn;
			this.contextRight = contextRight;
		}
		
		internal string link = "";
		internal string contextLeft = "";
		internal string contextRight = "";
		internal string contextIn = "";
		
        /// <summary>
        /// The parameterless constructor leaves all four fields as empty strings.
        /// </summary>
        internal semLink()
		{
		}
		
	}
}
