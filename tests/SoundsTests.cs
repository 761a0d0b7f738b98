using System.Linq;
using Xunit;

namespace Tests
{
	public class SoundsTests
	{
		[Fact]
		public void A_score_is_spoken_word_by_word_then_the_dollars()
		{
			using (var play = new Play())
			{
				Sounds sounds = Play.Make<Sounds>("Sounds");
				play.Host.Step(1);
				sounds.play_NumberSound(1275, true);
				play.Host.Wait(10);
				string[] clips = play.Lines.Where(l => l.StartsWith("[audio] ")).Select(l => l.Substring(8)).ToArray();
				Assert.Equal(new[] { "one", "thousand", "two", "hundred", "seventy", "five", "dollar_plural" }, clips);
			}
		}
	}
}
