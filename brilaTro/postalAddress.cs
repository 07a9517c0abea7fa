/*
 * Holds the parts of one postal address plus the raw instance text, and prints the five parts one
 * per line. The writer overload first calls validate, which replaces PostalCode with the
 * ContactRule.getIndiaZIPCode result for instance.
 */
using System;
using System.IO;

namespace brilaTro
{
	public class postalAddress
	{
		public string AddressLine;
		public string Municipality;
		public string Region;
		public string PostalCode;
		public string Country;

		public string instance;

		public postalAddress()
		{
		}

		internal void show(TextWriter fo, ContactRule ut)
		{
			validate(ut);
			fo.WriteLine(AddressLine);
			fo.WriteLine(Municipality);
			fo.WriteLine(Region);
			fo.WriteLine(PostalCode);
			fo.WriteLine(Country);
		}

		public void show()
		{
			Console.WriteLine(AddressLine);
			Console.WriteLine(Municipality);
			Console.WriteLine(Region);
			Console.WriteLine(PostalCode);
			Console.WriteLine(Country);
		}

		internal bool validate(ContactRule ut)
		{
			PostalCode = ut.getIndiaZIPCode(instance);
			return (false);
		}
	}
}
