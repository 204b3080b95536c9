// A stand-in for the MAUI platform host, which these machines lack: it starts the app as a host
// does, shows the page as text and takes "click NAME" and "type NAME TEXT" lines from standard input.

var app = jafna1.MauiProgram.CreateMauiApp().Services.GetRequiredService<IApplication>();
var page = ((Window)app.CreateWindow(null)).Page!;

void Show()
{
	foreach (var element in page.GetVisualTreeDescendants().OfType<Element>())
	{
		var name = string.IsNullOrEmpty(element.StyleId) ? "" : element.StyleId + ": ";
		switch (element)
		{
			case Label label: Console.WriteLine($"{name}{label.Text}"); break;
			case Entry entry: Console.WriteLine($"{name}[{entry.Text}]"); break;
			case Button button: Console.WriteLine($"{name}<{button.Text}>{(button.IsEnabled ? "" : " (disabled)")}"); break;
		}
	}
	Console.WriteLine();
}

Show();
while (Console.ReadLine() is string line)
{
	var parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
	if (parts.Length < 2)
		continue;
	var target = page.FindByName(parts[1]);
	if (parts[0] == "click" && target is IButtonController button)
		button.SendClicked();
	else if (parts[0] == "type" && target is Entry entry)
		entry.Text = parts.Length > 2 ? parts[2] : "";
	Show();
}
