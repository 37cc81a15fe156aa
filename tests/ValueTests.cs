/*
 * Checks value handling of the edit controls: the converter of WebNumericEdit's MaxValue property,
 * the view state round trip of ClientSideEvents, and the summary text ClientSideEvents shows.
 */
using System.ComponentModel;
using System.Web.UI;
using Infragistics.WebUI.WebDataInput;
using Xunit;

namespace EditControls.Tests
{
	public class ValueTests
	{
		[Fact]
		public void NumericLimitTextWithoutADigitBecomesNaN()
		{
			TypeConverter converter = TypeDescriptor.GetProperties(typeof(WebNumericEdit))["MaxValue"].Converter;

			// Empty text and text without a digit both convert to NaN, while a signed decimal
			// keeps its value.
			Assert.Equal(double.NaN, converter.ConvertFromInvariantString(""));
			Assert.Equal(double.NaN, converter.ConvertFromInvariantString("none"));
			Assert.Equal(-12.5, converter.ConvertFromInvariantString("-12.5"));
		}

		[Fact]
		public void ClientSideEventsSetAfterTrackingSurviveTheViewState()
		{
			ClientSideEvents events = new ClientSideEvents();
			((IStateManager)events).TrackViewState();
			// These handlers are set after tracking starts, so they are expected to appear in the
			// saved state.
			events.ValueChange = "onValueChange";
			events.Blur = "onBlur";

			ClientSideEvents restored = new ClientSideEvents();
			((IStateManager)restored).LoadViewState(((IStateManager)events).SaveViewState());

			Assert.Equal("onValueChange", restored.ValueChange);
			Assert.Equal("onBlur", restored.Blur);
			// An event that was never set reads as an empty string after loading.
			Assert.Equal("", restored.Focus);
		}

		[Fact]
		public void ClientSideEventsSummaryIsTheResourceTextUntilReset()
		{
			ClientSideEvents events = new ClientSideEvents();
			events.Spin = "onSpin";

			// One set handler is enough for the summary to read as customized; after Reset the
			// summary is empty.
			Assert.Equal("(Customized)", events.ToString());
			events.Reset();
			Assert.Equal("", events.ToString());
		}
	}
}
