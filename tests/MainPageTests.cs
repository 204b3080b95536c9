/*
 * Drives the fraction drill page through its named controls, as a host would, and checks what its
 * labels, entries and buttons show. Each test gets a new page from the built app. Small helpers
 * find controls by name, read labels, type into entries and send clicks. Solve reads the six shown
 * terms, finds the one showing "x" and works out its value, so tests can type the right answer and
 * compare the solution the page shows.
 */
using System.Globalization;
using System.Numerics;
using Xunit;

namespace jafna1.Tests;

public class MainPageTests
{
	static readonly string[] Terms = { "Num1", "Den1", "Num2", "Den2", "Num3", "Den3" };

	// Starts the app as the platform host does.
	readonly Page page = ((Window)MauiProgram.CreateMauiApp().Services.GetRequiredService<IApplication>().CreateWindow(null)).Page!;

	T Find<T>(string name) => (T)page.FindByName(name);
	string Text(string name) => Find<Label>(name).Text;
	void Click(string name) => ((IButtonController)Find<Button>(name)).SendClicked();
	void Type(string name, string text) => Find<Entry>(name).Text = text;

	// The hidden term, worked out from the five shown numbers: x's fraction is the sum of the two
	// left fractions (e/f) or the right fraction less the other left one (a/b, c/d).
	(int hidden, double x) Solve()
	{
		int hidden = Array.FindIndex(Terms, t => Text(t) == "x");
		double[] v = Terms.Select(t => Text(t) == "x" ? 0 : double.Parse(Text(t))).ToArray();
		// Index of the numerator in the hidden term's pair: hidden 3 (Den2) gives 2.
		int n = hidden / 2 * 2;
		// With 1/x + 1/4 = 3/4, hidden is 1, n is 0 and rest = 3/4 - 1/4 = 0.5.
		double rest = n == 4 ? v[0] / v[1] + v[2] / v[3] : v[4] / v[5] - v[2 - n] / v[3 - n];
		// An even index is a numerator, so x = rest × denominator; an odd one is a denominator, so
		// x = numerator / rest, as in 1 / 0.5 = 2.
		return (hidden, hidden % 2 == 0 ? rest * v[n + 1] : v[n] / rest);
	}

	/// <summary>
	/// The invariant culture makes the decimal mark "." on any machine.
	/// </summary>
	string Answer() => Math.Round(Solve().x, 2).ToString(CultureInfo.InvariantCulture);

	[Fact]
	public void StartShowsAnEmptyEquationReadyForTheFirstProblem()
	{
		Assert.Contains(page.GetVisualTreeDescendants(), e => e is Label l && l.Text.StartsWith("Finndu x"));
		Assert.All(Terms, t => Assert.True(string.IsNullOrEmpty(Text(t))));
		Assert.True(Find<Button>("Butt1").IsEnabled);
		Assert.False(Find<Button>("Butt2").IsEnabled);
		Assert.Equal("1", Find<Entry>("Entry2").Text);
	}

	[Fact]
	public void NextProblemHidesOneTerm()
	{
		Type("Entry1", "3");
		Click("Butt1");

		Assert.Single(Terms, t => Text(t) == "x");
		// Every shown term is a whole number from 1 to 4.
		Assert.All(Terms.Where(t => Text(t) != "x"), t => Assert.InRange(int.Parse(Text(t)), 1, 4));
		Assert.Equal("0", Find<Entry>("Entry1").Text);
		Assert.Equal("", Text("SolutionLabel"));
		Assert.False(Find<Button>("Butt1").IsEnabled);
		Assert.True(Find<Button>("Butt2").IsEnabled);
	}

	[Fact]
	public void CheckingARightAnswerShowsXAndTheGrade()
	{
		Click("Butt1");
		double x = Math.Round(Solve().x, 2);
		// An answer or a problem count that isn't a number, or a count below 1, leaves the problem open.
		foreach (var (answer, count) in new[] { ("", "2"), (x.ToString(CultureInfo.InvariantCulture), "0") })
		{
			Type("Entry1", answer);
			Type("Entry2", count);
			Click("Butt2");
			Assert.True(Find<Button>("Butt2").IsEnabled);
			Assert.Equal("", Text("Eink"));
		}
		Type("Entry2", "2");
		Click("Butt2");

		Assert.Equal($"x = {x}", Text("SolutionLabel"));
		// One right answer out of a count of 2 should give 5, just as 3 of 4 gives 7.5 below.
		Assert.Equal(5, double.Parse(Text("Eink")));
		Assert.True(Find<Button>("Butt1").IsEnabled);
		Assert.False(Find<Button>("Butt2").IsEnabled);
	}

	[Fact]
	public void EachFractionIsReducedAndEachOfTheSixTermsIsSolvedWhenHidden()
	{
		// A high count keeps the drill open through all 500 rounds.
		Type("Entry2", "1000");
		var seen = new HashSet<int>();
		for (int i = 0; i < 500; i++)
		{
			Click("Butt1");
			var (hidden, x) = Solve();
			Assert.True(double.IsFinite(x));
			// Only the two shown fractions are checked, because the hidden pair holds an x.
			for (int n = 0; n < 6; n += 2)
				if (n != hidden / 2 * 2)
					Assert.Equal(1, (int)BigInteger.GreatestCommonDivisor(int.Parse(Text(Terms[n])), int.Parse(Text(Terms[n + 1]))));
			Click("Butt2");
			Assert.Equal($"x = {Math.Round(x, 2)}", Text("SolutionLabel"));
			seen.Add(hidden);
		}
		// Over 500 rounds, each of the six terms should be hidden at least once.
		Assert.Equal(6, seen.Count);
	}

	[Fact]
	public void WrongAnswerIsNotCountedAndTheSetCountEndsTheDrill()
	{
		Type("Entry2", "4");
		foreach (var right in new[] { true, false, true, true })
		{
			Click("Butt1");
			// The false round types 1000 as its wrong answer.
			Type("Entry1", right ? Answer() : "1000");
			Click("Butt2");
		}

		Assert.Equal(7.5, double.Parse(Text("Eink")));
		Assert.False(Find<Button>("Butt1").IsEnabled);
	}
}
