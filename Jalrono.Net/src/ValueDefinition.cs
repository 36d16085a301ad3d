/*
 * Specializes ValueDefinition for strings and booleans. A string definition built from an
 * allowed-character string gets a CharacterSetConstraint; the other constructors either use the
 * given constraint or set no limit.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Jalrono.Net
{
	public interface IStringValueDefinition : IValueDefinition<string>
	{
	}

	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class StringValueDefinition : ValueDefinition<string>, IStringValueDefinition
	{
		/// <summary>
		/// An empty allowed-character string makes every later Value assignment fail.
		/// </summary>
		public StringValueDefinition(string sValue, string sAllowedCharacters) : base(sValue, new CharacterSetConstraint(sAllowedCharacters))
		{
		}

		public StringValueDefinition(string sValue, IValueConstraint<string> stringConstraint) : base(sValue, stringConstraint)
		{
		}

		public StringValueDefinition(string sValue) : base(sValue)
		{
		}
	}

	public interface IBooleanValueDefinition : IValueDefinition<bool>
	{
	}

	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class BooleanDefinition : ValueDefinition<bool>, IBooleanValueDefinition
	{
		public BooleanDefinition([System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool bValue) : base(bValue)
		{
		}
	}
}
