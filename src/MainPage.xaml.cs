using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace jafna1;
public partial class MainPage : ContentPage
{
	public int hitt = 0;
	public double eink = 0;
	public int rettsv = 0;
	public double utkoma = 0;
	public int fjd = 0;

	private int[] values = new int[6];
	private int? missingValueIndex = null;
	private Random rnd = new Random();

	public MainPage()
	{
		InitializeComponent();
		// Initialize UI-friendly state
		Butt2.IsEnabled = false;
		Entry2.Text = "1";
	}

	private int GCD(int a, int b)
	{
		while (b != 0)
		{
			int temp = b;
			b = a % b;
			a = temp;
		}
		return Math.Abs(a);
	}

	private (int num, int den) Simplify(int num, int den)
	{
		int gcd = GCD(num, den);
		return (num / gcd, den / gcd);
	}

	private void OnGenerateClicked(object sender, EventArgs e)
	{
		utkoma = 0;
		Entry1.Text = "0";
		hitt += 1;

		for (int i = 0; i < 6; i++)
			values[i] = rnd.Next(1, 5);

		// Simplify the generated fractions
		(values[0], values[1]) = Simplify(values[0], values[1]);
		(values[2], values[3]) = Simplify(values[2], values[3]);
		(values[4], values[5]) = Simplify(values[4], values[5]);

		// A hidden denominator has no solution when the two other fractions are equal, so draw again.
		do missingValueIndex = rnd.Next(0, 6);
		while ((missingValueIndex == 1 && values[2] * values[5] == values[4] * values[3]) || (missingValueIndex == 3 && values[0] * values[5] == values[4] * values[1]));

		Num1.Text = missingValueIndex == 0 ? "x" : values[0].ToString();
		Den1.Text = missingValueIndex == 1 ? "x" : values[1].ToString();
		Num2.Text = missingValueIndex == 2 ? "x" : values[2].ToString();
		Den2.Text = missingValueIndex == 3 ? "x" : values[3].ToString();
		Num3.Text = missingValueIndex == 4 ? "x" : values[4].ToString();
		Den3.Text = missingValueIndex == 5 ? "x" : values[5].ToString();

		SolutionLabel.Text = "";
		Butt2.IsEnabled = true;
		Butt1.IsEnabled = false;
	}

	private void OnSolveClicked(object sender, EventArgs e)
	{
		if (missingValueIndex == null)
		{
			SolutionLabel.Text = "Generate an equation first.";
			return;
		}

		double A = values[0], B = values[1], C = values[2], D = values[3], E = values[4], F = values[5];
		double x = 0;

		// Solves a/b + c/d = e/f for the hidden term from the other five values, so x can be
		// negative or fractional.
		switch (missingValueIndex)
		{
			case 0: x = (E / F - C / D) * B; break;
			case 1: x = A / (E / F - C / D); break;
			case 2: x = (E / F - A / B) * D; break;
			case 3: x = C / (E / F - A / B); break;
			case 4: x = (A / B + C / D) * F; break;
			case 5: x = E / (A / B + C / D); break;
		}

		double solution = Math.Round(x, 2);

		// read user inputs
		if (!double.TryParse(Entry1.Text, CultureInfo.InvariantCulture, out utkoma) || !int.TryParse(Entry2.Text, out fjd) || fjd < 1)
		{
			SolutionLabel.Text = "Sláðu inn tölu sem svar og fjölda dæma, minnst 1.";
			return;
		}
		l5.Text = "";

		// Exact double comparison works only because both sides are rounded to two decimals, so a
		// true 1/3 must be typed as 0.33.
		if (utkoma == solution)
		{
			rettsv++;
		}

		// Grade out of 10, so 3 correct of 4 problems gives 7.5.
		eink = Math.Round(((double)rettsv / fjd) * 10, 2);
		l6.Text = "";
		Eink.Text = Math.Round(eink, 2)+"";

		SolutionLabel.Text = $"x = {solution}";

		Butt1.IsEnabled = true;
		Butt2.IsEnabled = false;


		// hitt counts generated problems, and reaching or passing the set count leaves the generate
		// button disabled.
		if (hitt >= fjd)
		{
			Butt1.IsEnabled = false;
		}
	}
}
