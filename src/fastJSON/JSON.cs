/*
 * Provides JSON pretty-printing through Formatter.PrettyPrint, delegate types for custom
 * serialization, and a reflection getter record.
 */
using System;

namespace FenleNix.fastJSON
{
	public delegate string Serialize(object data);

	public delegate object Deserialize(string data);

	public static class JSON
	{
		public static string Beautify(string input)
		{
			return Formatter.PrettyPrint(input);
		}
	}

	internal struct Getters
	{
		public string Name;
		public Reflection.GenericGetter Getter;
		public Type propertyType;
	}
}
