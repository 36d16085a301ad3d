/*
 * Checks three parts of the library against fixed inputs: index-list parsing, unit mapping, and
 * value constraints. Index lists are parsed against an upper index bound, and failed parses must
 * leave earlier results untouched. Units must map to IDs and names and back, and survive XML
 * serialization. Constraints must check values, report failures in words, and coerce values onto
 * their allowed range or grid. A definition holding a constraint must reject bad values and raise
 * change events.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Jalrono.Net;
using Jalrono.Net.Constraint;
using Xunit;
using R = Jalrono.Net.IndexList.ParseResult;

namespace Tests.Net
{
	public class IndexListTests
	{
		[Fact]
		public void ParseGivesIndicesOfRangesAndSingles()
		{
			IndexList xList = new IndexList();
			// Ranges are inclusive at both ends, so "1-5" expands to 1 through 5, and single
			// indices are appended after them.
			Assert.Equal(R.Success, xList.Parse("1-5,7", 10));
			Assert.Equal(new uint[] { 1, 2, 3, 4, 5, 7 }, xList.Indices);
			// With bound 9 the expected result is every third index from 0 up to and including the
			// bound, so the bound itself is a valid index.
			Assert.Equal(R.Success, xList.Parse(";.3", 9));
			Assert.Equal(new uint[] { 0, 3, 6, 9 }, xList.Indices);
		}

		/// <summary>
		/// Every case parses against bound 10, so 11 is out of range while 10 would not be.
		/// </summary>
		[Theory]
		[InlineData("9-5", R.InvertedRange)]
		[InlineData("4-4", R.ZeroRange)]
		[InlineData("1-2-3", R.InvalidRangeFormat)]
		[InlineData("1-", R.UnfinishedRange)]
		[InlineData("1,x", R.NotANumber)]
		[InlineData("3,11", R.OutOfRange)]
		[InlineData("2-11", R.OutOfRange)]
		[InlineData(";.0", R.InvalidSpecialEvery)]
		public void SyntaxErrorsAreReportedAndKeepTheIndices(string sText, R eExpected)
		{
			IndexList xList = new IndexList();
			// Seeds a known good result so the test can check that a failed parse leaves it in
			// place.
			xList.Parse("2", 10);
			// The static parse must report the same result as the instance parse.
			Assert.Equal(eExpected, IndexList.TryParse(sText, 10));
			Assert.Equal(eExpected, xList.Parse(sText, 10));
			Assert.Equal(new uint[] { 2 }, xList.Indices);
			// Each error code must have its own message rather than the fallback text.
			Assert.NotEqual("Unknown parse error", IndexList.ToString(eExpected));
		}
	}

	public class UnitTests
	{
		[Fact]
		public void UnitIdsAndNamesRoundTrip()
		{
			foreach (EUnit eUnit in Enum.GetValues(typeof(EUnit)))
			{
				Assert.Equal(eUnit, Unit.FromID(Unit.ToID(eUnit)));
				Assert.Equal(eUnit, Unit.FromName(Unit.ToName(eUnit)));
			}
			Assert.Equal("µm", Unit.ToID(EUnit.Micrometer));
			// An unknown ID maps to EUnit.None instead of throwing.
			Assert.Equal(EUnit.None, Unit.FromID("furlong"));
		}

		[Fact]
		public void ValueWithUnitRoundTripsThroughXml()
		{
			XmlSerializer xSer = new XmlSerializer(typeof(UnitType<double>));
			StringWriter xOut = new StringWriter();
			xSer.Serialize(xOut, new UnitType<double>(2.5, EUnit.Millimeter));
			// The unit is written as an attribute holding the enum member name.
			Assert.Contains("Unit=\"Millimeter\"", xOut.ToString());

			UnitType<double> xBack = (UnitType<double>)xSer.Deserialize(new StringReader(xOut.ToString()));
			Assert.Equal(2.5, xBack.Value);
			Assert.Equal(EUnit.Millimeter, xBack.Unit);
		}
	}

	public class ConstraintTests
	{
		[Fact]
		public void RangeStepConstraintValidatesReportsAndMakesValid()
		{
			DecimalRangeStepConstraint xC = new DecimalRangeStepConstraint(0m, 10m, 0.5m);
			Assert.True(xC.IsValid(2.5m));
			Assert.Equal("Valid", xC.GetReport(2.5m));
			Assert.False(xC.IsValid(2.3m));
			Assert.Contains("doesn't match a valid step '0.5'", xC.GetReport(2.3m));
			Assert.Contains("greater than its maximum '10'", xC.GetReport(12m));
			Assert.Equal(10m, xC.MakeValid(12m));
			// 2.4 lies between grid points 2.0 and 2.5 and is closer to 2.5, so it snaps there.
			Assert.Equal(2.5m, xC.MakeValid(2.4m));
			// a step with an inexact reciprocal, and a maximum off the step grid
			DecimalRangeStepConstraint xThree = new DecimalRangeStepConstraint(0m, 10m, 3m);
			// 10 is not a multiple of 3, so MakeValid must return a value that lies on the grid.
			Assert.True(xThree.IsValid(xThree.MakeValid(10m)));
			// The grid is 0, 4, 8; the next point, 12, would exceed the maximum, so 11 drops to 8.
			Assert.Equal(8m, new DecimalRangeStepConstraint(0m, 11m, 4m).MakeValid(11m));
			Assert.Equal(0m, new DecimalRangeConstraint(0m, 10m).MakeValid(-3m));
		}

		[Fact]
		public void CharacterSetConstraintFiltersCharacters()
		{
			CharacterSetConstraint xC = new CharacterSetConstraint("0123456789.");
			Assert.True(xC.IsValid("192.168"));
			Assert.False(xC.IsValid("19a2"));
			// Disallowed characters are removed and the allowed ones keep their order.
			Assert.Equal("192", xC.MakeValid("1x9-2"));
			// A set built with no characters accepts nothing.
			Assert.False(new CharacterSetConstraint().IsValid("1"));
		}

		[Fact]
		public void DefinitionRejectsViolationsWithReportAndSignalsChanges()
		{
			// Starts at value 1 with format "0.0" and a range of 0 to 5.
			DecimalDefinition xDef = new DecimalDefinition(1m, "0.0", 0m, 5m);
			int iChanged = 0, iConstraints = 0;
			xDef.ValueChanged += (s, e) => iChanged++;
			xDef.ConstraintsChanged += (s, e) => iConstraints++;
			xDef.Value = 3m;
			xDef.Value = 3m;
			// Assigning the same value twice raises ValueChanged only once.
			Assert.Equal(1, iChanged);
			ArgumentException xEx = Assert.Throws<ArgumentException>(() => xDef.Value = 7m);
			Assert.Contains("is greater than its maximum '5'", xEx.Message);
			// A rejected assignment throws with the constraint's report and keeps the old value.
			Assert.Equal(3m, xDef.Value);

			((DecimalRangeConstraint)xDef.Constraints).Max = 8m;
			// Changing the shared constraint raises ConstraintsChanged, and 7 then becomes
			// assignable.
			Assert.Equal(1, iConstraints);
			xDef.Value = 7m;
			DecimalDefinition xCopy = new DecimalDefinition(xDef.Value, xDef.Format, xDef.Constraints.Copy());
			// The copied constraint keeps the raised maximum of 8.
			Assert.True(xCopy.Constraints.IsValid(8m));
		}

		[Fact]
		public void RangeAndValueListConstraintsCheckAndClamp()
		{
			Range<int> xRange = new Range<int>();
			xRange.SetRange(1, 5);
			// Both bounds are inclusive.
			Assert.True(xRange.Valid(5));
			Assert.False(xRange.Valid(6));
			Assert.Equal(1, xRange.Clamp(-2));
			ValueList<string> xList = new ValueList<string>();
			xList.SetValueList(new[] { "a", "b" });
			Assert.True(xList.Valid("b"));
			Assert.False(xList.Valid("c"));
			Assert.True(new Any().Valid(42));
			Assert.Equal(5, new Jalrono.Net.ValueMap.Identity().MapToExtern(5));
		}
	}
}
