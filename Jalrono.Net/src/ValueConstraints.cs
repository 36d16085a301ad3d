/*
 * Defines constraints that check, explain and repair values, and value holders that enforce them.
 * A ValueDefinition checks each new Value against its IValueConstraint, throws with the
 * constraint's report when the check fails, and raises ValueChanged only when the value actually
 * differs. Constraints raise ConstraintsChanged whenever a limit is set, except between BeginInit
 * and EndInit; EndInit then raises one event for the whole batch. The concrete constraints cover
 * no limit, an inclusive decimal range, a range with a step grid, and an allowed character set,
 * and each can copy itself with the same settings.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;

namespace Jalrono.Net
{
	public interface INoConstraintParameter
	{
	}

	public interface IValueConstraint<TValue> where TValue : System.IComparable
	{
		event EventHandler ConstraintsChanged;

		void BeginInit();

		IValueConstraint<TValue> Copy();

		void EndInit();

		[return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
		bool IsValid(TValue tValue);

		string GetReport(TValue tValue);
	}

	public abstract class ValueConstraint<TValue> : object, IValueConstraint<TValue> where TValue : System.IComparable
	{
		/// <summary>
		/// True between BeginInit and EndInit; derived property setters check it to hold back
		/// ConstraintsChanged while several limits are being set.
		/// </summary>
		protected bool IsInitializing;

		public virtual event EventHandler ConstraintsChanged;

		public ValueConstraint()
		{
			this.IsInitializing = false;
		}

		/// <summary>
		/// The base class accepts every value, reports "Valid" and returns values unchanged;
		/// subclasses override these three together.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool IsValid(TValue tValue)
		{
			return true;
		}

		public virtual string GetReport(TValue tValue)
		{
			return "Valid";
		}

		public virtual TValue MakeValid(TValue tValue)
		{
			return (tValue);
		}

		public virtual void BeginInit()
		{
			this.IsInitializing = true;
		}

		public virtual void EndInit()
		{
			this.IsInitializing = false;
			// Raises one event for the whole batch, even when nothing was changed.
			this.raise_ConstraintsChanged(this, new EventArgs());
		}

		/// <summary>
		/// Returns null here; every constraint class in this file overrides it with a fresh
		/// instance that has the same settings and no subscribers.
		/// </summary>
		virtual public IValueConstraint<TValue> Copy()
		{
			return null;
		}

		protected virtual void raise_ConstraintsChanged(object sender, EventArgs e)
		{
			// The handler is read into a local first, so an unsubscribe on another thread between
			// the null check and the call cannot leave a null delegate.
			EventHandler handler = ConstraintsChanged;
			if  (handler != null)
			 handler(sender, e);
		}

	}

	public class NoConstraint<TValue> : ValueConstraint<TValue>, INoConstraintParameter where TValue : IComparable
	{
		override public IValueConstraint<TValue> Copy()
		{
			return (new NoConstraint<TValue>());
		}
	}

	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class DecimalRangeConstraint : ValueConstraint<decimal>, IDecimalRangeConstraintParameter
	{
		private decimal m_decMin;

		private decimal m_decMax;

		public virtual decimal Min {
			get {
				return (m_decMin);
			}
			set {
				m_decMin = value;
				if  (!IsInitializing)
				{
					raise_ConstraintsChanged(this, new EventArgs());
				}
			}
		}

		public virtual decimal Max {
			get {
				return (m_decMax);
			}
			set {
				m_decMax = value;
				if  (!IsInitializing)
				{
					raise_ConstraintsChanged(this, new EventArgs());
				}
			}
		}

		public DecimalRangeConstraint(decimal decMin, decimal decMax)
		{
			this.m_decMin = (decMin);
			this.m_decMax = (decMax);
		}

		/// <summary>
		/// Defaults to the whole decimal range, so every value passes until Min or Max is narrowed.
		/// </summary>
		public DecimalRangeConstraint()
		{
			this.m_decMin = Decimal.MinValue;
			this.m_decMax = Decimal.MaxValue;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool IsValid(decimal decValue)
		{
			// Both ends are inclusive; if Min is set above Max, no value passes.
			return (decValue >= m_decMin && decValue <= m_decMax);
		}

		public override string GetReport(decimal decValue)
		{
			string str;

			if  (IsValid(decValue))
			{
				return ("Valid");
			}
			str = "";
			if  (decValue < m_decMin)
			{
				str = str + "Value '" + decValue.ToString() + "' is less than its minimum '" + m_decMin.ToString() + "'\n";
			}
			if  (decValue > m_decMax)
			{
				str = str + "Value '" + decValue.ToString() + "' is greater than its maximum '" + m_decMax.ToString() + "'\n";
			}
			return (str);
		}

		override public decimal MakeValid(decimal decValue)
		{
			// Clamps into [Min, Max]: with limits 0 and 10, 12 gives 10 and -3 gives 0; if Min
			// exceeds Max the result is always Min, because the outer Max call wins.
			return (System.Math.Max(System.Math.Min(decValue, m_decMax), m_decMin));
		}

		override public IValueConstraint<decimal> Copy()
		{
			return (new DecimalRangeConstraint(m_decMin, m_decMax));
		}
	}

	public interface IValueDefinition<TValue> where TValue : IComparable
	{
		IValueConstraint<TValue> Constraints { get; }

		string Format { get; }

		TValue Value { get; set; }

		event EventHandler ConstraintsChanged;

		event EventHandler ValueChanged;
	}

	public class ValueDefinition<TValue> : object, IValueDefinition<TValue> where TValue : IComparable
	{
		private TValue m_tValue;

		private string m_sFormat;

		private IValueConstraint<TValue> m_xConstraints;

		public virtual TValue Value {
			get {
				return (this.m_tValue);
			}
			set {
				// Validation runs before the equality check, so even re-setting the current value
				// must satisfy the constraint; values passed to the constructors are stored
				// without this check.
				if  (!this.m_xConstraints.IsValid(value))
				{
					throw new ArgumentException("The given value isn't valid with regard to its constraints:\n\n" + this.m_xConstraints.GetReport(value));
				}
				// No ValueChanged is raised when the new value equals the old one.
				if  (!this.m_tValue.Equals(value))
				{
					this.m_tValue = value;
					this.raise_ValueChanged(this, new EventArgs());
				}
			}
		}

		public virtual string Format {
			get {
				return (this.m_sFormat);
			}
		}

		public virtual IValueConstraint<TValue> Constraints {
			get {
				return (this.m_xConstraints);
			}
		}

		/// <summary>
		/// Subscriptions are forwarded to the constraint object, so handlers receive the
		/// constraint, not this definition, as the sender.
		/// </summary>
		public virtual event EventHandler ConstraintsChanged {
			add {
				this.m_xConstraints.ConstraintsChanged += value;
			}
			remove {
				this.m_xConstraints.ConstraintsChanged -= value;
			}
		}

		public virtual event EventHandler ValueChanged;

		public ValueDefinition(TValue tValue)
		{
			this.m_tValue = tValue;
			this.m_sFormat = "";
			this.m_xConstraints = new NoConstraint<TValue>();
		}

		public ValueDefinition(TValue tValue, string sFormat)
		{
			this.m_tValue = tValue;
			this.m_sFormat = sFormat;
			this.m_xConstraints = new NoConstraint<TValue>();
		}

		public ValueDefinition(TValue tValue, IValueConstraint<TValue> xConstraints)
		{
			this.m_tValue = tValue;
			this.m_sFormat = "";
			this.m_xConstraints = xConstraints;
		}

		public ValueDefinition(TValue tValue, string sFormat, IValueConstraint<TValue> xConstraints)
		{
			this.m_tValue = tValue;
			this.m_sFormat = sFormat;
			this.m_xConstraints = xConstraints;
		}

		public ValueDefinition(IValueDefinition<TValue> valueDefinition)
		{
			this.m_tValue = valueDefinition.Value;
			this.m_sFormat = valueDefinition.Format;
			// The constraint is copied, not shared, so handlers on the source definition's
			// constraint do not fire for this one.
			this.m_xConstraints = valueDefinition.Constraints.Copy();
		}

		protected virtual void raise_ValueChanged(object sender, EventArgs e)
		{
			EventHandler handler = ValueChanged;
			if  (handler != null)
			 handler(sender, e);
		}

	}

	public interface IDecimalDefinition : IValueDefinition<decimal>
	{
	}

	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class DecimalDefinition : ValueDefinition<decimal>, IDecimalDefinition
	{
		/// <summary>
		/// Uses the step variant when a step size is given and the plain range otherwise; the
		/// four-argument form checks only Min and Max.
		/// </summary>
		public DecimalDefinition(decimal decValue, string sFormat, decimal decMin, decimal decMax, decimal decStepSize) : base(decValue, sFormat, new DecimalRangeStepConstraint(decMin, decMax, decStepSize))
		{
		}

		public DecimalDefinition(decimal decValue, string sFormat, decimal decMin, decimal decMax) : base(decValue, sFormat, new DecimalRangeConstraint(decMin, decMax))
		{
		}

		public DecimalDefinition(decimal decValue, string sFormat, IValueConstraint<decimal> decimalConstraint) : base(decValue, sFormat, decimalConstraint)
		{
		}

		public DecimalDefinition(decimal decValue, string sFormat) : base(decValue, sFormat)
		{
		}
	}

	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class CharacterSetConstraint : ValueConstraint<string>
	{
		private string m_sAllowedCharacters;

		public string AllowedCharacters {
			get {
				return this.m_sAllowedCharacters;
			}
			set {
				this.m_sAllowedCharacters = value;
				if (!IsInitializing)
				{
					raise_ConstraintsChanged(this, new EventArgs());
				}
			}
		}

		public CharacterSetConstraint(string allowedCharacters)
		{
			this.m_sAllowedCharacters = allowedCharacters;
		}

		public CharacterSetConstraint()
		{
			this.m_sAllowedCharacters = "";
		}

		[return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
		public override bool IsValid(string sValue)
		{
			int iIdx;
			// A null or empty allowed set rejects everything, even the empty string; otherwise an
			// empty value passes because the loop never runs.
			if (string.IsNullOrEmpty(this.m_sAllowedCharacters))
			{
				return (false);
			}
			for (iIdx = 0; iIdx < sValue.Length; iIdx++)
			{
				char cChar = sValue[iIdx];
				// Each character is looked up as a one-character substring, so the allowed set
				// "abc" accepts "cab" and rejects "cad".
				if (!this.m_sAllowedCharacters.Contains(cChar.ToString()))
				{
					return (false);
				}
			}
			return (true);
		}

		override public string MakeValid(string sValue)
		{
			// Repairs a value by dropping each disallowed character and keeping the rest in order,
			// so "a-b c" with the set "abc" becomes "abc"; an empty set yields "".
			string str = "";
			if (!string.IsNullOrEmpty(this.m_sAllowedCharacters))
			{
				for (int iIdx = 0; iIdx < sValue.Length; iIdx++)
				{
					char cChar = sValue[iIdx];
					if (this.m_sAllowedCharacters.Contains(cChar.ToString()))
					{
						str = str + cChar;
					}
				}
			}
			return (str);
		}

		override public IValueConstraint<string> Copy()
		{
			return (new CharacterSetConstraint(this.m_sAllowedCharacters));
		}
	}

	[Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DecimalRangeStepConstraint : DecimalRangeConstraint, IDecimalRangeStepConstraintParameter
	{
		private decimal m_decStep;

		public virtual decimal StepSize {
			get {
				return (m_decStep);
			}
			set {
				m_decStep = value;
				if  (!IsInitializing)
				{
					raise_ConstraintsChanged(this, new EventArgs());
				}
			}
		}

		public DecimalRangeStepConstraint(decimal decMin, decimal decMax, decimal decStepSize) : base(decMin, decMax)
		{
			this.m_decStep = (decStepSize);
		}

		public DecimalRangeStepConstraint(decimal decMin, decimal decMax) : base(decMin, decMax)
		{
			// A step of one admits only whole numbers within the range.
			this.m_decStep = decimal.One;
		}

		public DecimalRangeStepConstraint()
		{
			this.m_decStep = decimal.One;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool IsValid(decimal decValue)
		{
			// A step of minus one turns the grid check off. Steps count from zero, not from Min:
			// with Min 1 and step 2, the value 2 passes and 1 fails. With a step of zero, an
			// in-range value makes the remainder throw DivideByZeroException.
			return (base.IsValid(decValue) && (this.m_decStep == decimal.MinusOne || decValue % this.m_decStep == decimal.Zero));
		}

		public override string GetReport(decimal decValue)
		{
			string str;

			if  (IsValid(decValue))
			{
				return ("Valid");
			}
			str = "";
			if  (!base.IsValid(decValue))
			{
				str = str + base.GetReport(decValue) + "'\n";
			}
			if  (decValue % this.m_decStep != decimal.Zero)
			{
				str = str + "Value '" + decValue.ToString() + "' doesn't match a valid step '" + this.m_decStep.ToString() + "' between minimum '" + base.Min.ToString() + "' and maximum '" + base.Max.ToString() + "'\n";
			}
			return (str);
		}

		override public decimal MakeValid(decimal decValue)
		{
			decimal tValue;
			decimal decFactor;
			decimal decDivisor;

			// Clamps first, then snaps to the nearest multiple of the step with banker's rounding:
			// with range 0..10 and step 3, 10.4 clamps to 10 and 3.33 rounds to 3, giving 9; with
			// step 4, 10 gives 2.5, which rounds to 2, giving 8.
			tValue = base.MakeValid(decValue);
			decDivisor = m_decStep;
			decFactor = System.Math.Round(tValue / decDivisor);
			// a limit off the step grid can round past it: one step back towards the value
			if (!base.IsValid(decFactor * decDivisor))
				decFactor -= System.Math.Sign((decFactor * decDivisor - tValue) / decDivisor);
			// For range 1..10 and step 4, the value 0.3 clamps to 1 and rounds to factor 0; since
			// 0 is below Min, the factor moves up by one and 4 is returned.
			return (decFactor * decDivisor);
		}

		override public IValueConstraint<decimal> Copy()
		{
			return (new DecimalRangeStepConstraint(base.Min, base.Max, m_decStep));
		}
	}

	/// <summary>
	/// Exposes Min and Max for editing through the constraint interface; the step interface below
	/// adds StepSize.
	/// </summary>
	public interface IDecimalRangeConstraintParameter : IValueConstraint<decimal>
	{
		decimal Max { get; set; }

		decimal Min { get; set; }
	}

	public interface IDecimalRangeStepConstraintParameter : IDecimalRangeConstraintParameter, INoConstraintParameter, IValueConstraint<decimal>
	{
		decimal StepSize { get; set; }
	}
}
