// Part of the replacement for the maker's common library RensazaCommon, written from its callers
// in src/: only the members they call.
using System;

using RensazaCommon.Utilities.Enums;

namespace RensazaCommon.Utilities.Enums
{
	public enum ExceptionTypeTarget
	{
		InvalidOperation,
		ArgumentIsNull,
		ArgumentOutOfRange
	}

	public enum ExceptionMessageTemplate
	{
		IncompatibleValue,
		ParamIsNull
	}
}

namespace RensazaCommon.Utilities
{
	public static class ThrowHelper
	{
		public static T AssertArgumentNotNull<T>(T Argument)
		{
			return Argument is null ? throw new ArgumentNullException(nameof(Argument)) : Argument;
		}

		public static string GetMessage(ExceptionMessageTemplate Template, string Value)
		{
			return Template switch
			{
				ExceptionMessageTemplate.ParamIsNull	=> $"Parameter is null: {Value}",
				_										=> $"Incompatible value: {Value}"
			};
		}

		/// <summary>
		/// Never returns; the dynamic return type lets a call stand as an arm of a switch expression.
		/// </summary>
		public static dynamic Throw(ExceptionTypeTarget Target, string Message)
		{
			throw Target switch
			{
				ExceptionTypeTarget.ArgumentIsNull		=> new ArgumentNullException(null, Message),
				ExceptionTypeTarget.ArgumentOutOfRange	=> new ArgumentOutOfRangeException(null, Message),
				_										=> new InvalidOperationException(Message)
			};
		}
	}

	public static class SystemNumerics
	{
		public static int CombineHashes(int First, int Second)
		{
			return HashCode.Combine(First, Second);
		}
	}
}
