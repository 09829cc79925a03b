/*
 * Drives the StringMQOBuilder main form through startup, document loading, MQO export, capture,
 * saving and loading work state, the view menu, mouse navigation and both toolboxes. Private
 * fields and handlers are reached by reflection. The nested FileIO type's static Save and Load are
 * bound as delegates. Each test starts in a fresh temporary working folder, so a document or
 * SMB.init written by one test is not seen by another.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GLSharp;
using IXLEZA;
using MQOString;
using Xunit;

/// <summary>
/// The program's jobs, through the main form as Main starts it; private members by reflection.
/// </summary>
public class ProgramTests
{
	/// <summary>
	/// One flag set covers instance and static, public and non-public members, so the same lookup
	/// finds any field or method.
	/// </summary>
	private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

	private static T Get<T>(object target, string field)
	{
		// GetField returns null for an unknown name, so a renamed field shows up here as a
		// NullReferenceException.
		return (T)target.GetType().GetField(field, Members).GetValue(target);
	}

	private static object Call(object target, string method, params object[] args)
	{
		try
		{
			// Invoke wraps whatever the method throws. Rethrowing the inner exception lets
			// Assert.Throws see its real type.
			return target.GetType().GetMethod(method, Members).Invoke(target, args);
		}
		catch (TargetInvocationException e)
		{
			throw e.InnerException;
		}
	}

	private static void FileIO(string method, StringMQOBuilder form, string path)
	{
		// Binds the nested type's Save or Load method to a (form, path) delegate. CreateDelegate
		// throws if that method's signature differs.
		Type fileIO = typeof(StringMQOBuilder).GetNestedType("FileIO", BindingFlags.NonPublic);
		((Action<StringMQOBuilder, string>)Delegate.CreateDelegate(typeof(Action<StringMQOBuilder, string>), fileIO.GetMethod(method)))(form, path);
	}

	/// <summary>Starts the main form in a new, empty working folder.</summary>
	private static StringMQOBuilder Start(params string[] args)
	{
		// The working folder is process-wide; a new, empty one has no SMB.init, so the form starts
		// with its default text.
		Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
		return new StringMQOBuilder(args);
	}

	private static OpenGLControl View(StringMQOBuilder form)
	{
		return Get<OpenGLControl>(form, "modelView");
	}

	private static string Letters(StringMQOBuilder form)
	{
		// Joins each letter model's Character; a line break yields no model, so "AB\nC" reads as
		// "ABC".
		return string.Concat(View(form).outlineFontModel.Children.Cast<TextModel>().Select(c => c.Character));
	}

	[Fact]
	public void StartShowsTheDefaultTextOrTheDocumentNamedOrSMBInit()
	{
		string document;
		Font font;
		using (StringMQOBuilder form = Start())
		{
			Assert.Equal("StringMQOBuilder", Letters(form));
			Assert.True(Get<Form>(form, "ttb").Visible);
			Assert.True(Get<Form>(form, "mtb").Visible);

			RichTextBox text = Get<TextToolBox>(form, "ttb").RTB;
			text.Text = "Hi";
			text.Select(0, 1);
			text.SelectionFont = new Font("Times", 15, FontStyle.Bold);
			font = text.SelectionFont;
			// The edited text is rebuilt before Save, as Apply would do.
			form.RebuildModelRTF();
			document = Path.Combine(Environment.CurrentDirectory, "hi.smbd");
			FileIO("Save", form, document);
		}
		using (StringMQOBuilder form = Start(document))
		{
			Assert.Equal("Hi", Letters(form));
			RichTextBox text = Get<TextToolBox>(form, "ttb").RTB;
			text.Select(0, 1);
			// Only name, size and style of the first character's font are compared.
			Assert.Equal(new object[] { font.Name, font.Size, font.Style }, new object[] { text.SelectionFont.Name, text.SelectionFont.Size, text.SelectionFont.Style });
		}
		File.Copy(document, "SMB.init");
		// The form is built directly rather than through Start, so it opens in the folder that now
		// holds SMB.init and is expected to show "Hi".
		using (StringMQOBuilder form = new StringMQOBuilder(new string[0]))
		{
			Assert.Equal("Hi", Letters(form));
		}
	}

	[Fact]
	public void SaveAsMqoWritesOneObjectPerLetterWithTheFormsMaterial()
	{
		using (StringMQOBuilder form = Start())
		{
			string path = Path.Combine(Environment.CurrentDirectory, "text.mqo");

			View(form).outlineFontModel.SaveAsMQOFile(path, 1, false);

			Assert.StartsWith("Metasequoia Document", File.ReadAllText(path));
			// The exported file loads as one object whose children are the letters, and each
			// child's name begins with its character.
			Model[] letters = new MeshModel(path, "text", 1, true).Children.Single().Children.ToArray();
			Assert.Equal("StringMQOBuilder", string.Concat(letters.Select(m => m.Name[0])));
			Material material = ((MeshModel)letters[0]).mesh.Materials.Single();
			Assert.Equal(Get<Material>(form, "material").Color, material.Color);
			Assert.Equal("material", material.name);
		}
	}

	[Fact]
	public void CaptureGivesTheViewWithLettersOnTheBackground()
	{
		using (StringMQOBuilder form = Start())
		{
			OpenGLControl view = View(form);
			// Opaque 0,1,0 is the same colour as Color.Lime, which the background pixel is checked
			// against.
			view.ClearColor = new float[] { 0, 1, 0, 1 };
			view.Draw();

			Bitmap image = view.CaptureBackBuffer(true);

			Assert.Equal(view.ClientSize, image.Size);
			Color background = image.GetPixel(0, 0);
			Assert.Equal(Color.Lime.ToArgb(), background.ToArgb());
			// Every second pixel each way means a quarter of the pixels are sampled. The bound of
			// width times height over 8 lets letters fill at most half of those samples, and at
			// least 1000 must be letters.
			Assert.InRange(LetterColour(view)[3], 1000, image.Width * image.Height / 8);
		}
	}

	[Fact]
	public void SavedWorkStateLoadsIntoANewForm()
	{
		string path, rtf;
		using (StringMQOBuilder form = Start())
		{
			OpenGLControl view = View(form);
			// Values unlike the defaults, alpha 0 included, so each one can be seen to come back
			// after Load.
			view.ClearColor = new float[] { 0.25f, 0.5f, 0.75f, 0 };
			view.cam.LookAt(new float[] { 10, -20, 300 }, new float[] { 0, 0, 0 }, new float[] { 0, 0.5f, 1 });
			view.light0.direction = new float[] { 0.5f, 0, -1 };
			Get<Material>(form, "material").DiffuseRate = 0.25f;
			// a texture made in memory has no file to name
			Get<Material>(form, "material").texture = new Texture2D(new Bitmap(2, 2), "painted", false);
			TextToolBox ttb = Get<TextToolBox>(form, "ttb");
			ttb.RTB.Text = "Save me";
			ttb.SelectedLayout = TextLayout.Center;
			ttb.Extrusion = 12.5f;
			form.RebuildModelRTF();
			path = Path.Combine(Environment.CurrentDirectory, "state.smbd");
			FileIO("Save", form, path);
			// The form's rtfText after rebuilding is what the loaded form's rtfText is compared
			// with.
			rtf = Get<string>(form, "rtfText");
		}
		using (StringMQOBuilder form = Start())
		{
			FileIO("Load", form, path);
			// the RTF's own last line is a lone "}", as is the end of its region
			Assert.Equal(rtf.Replace("\r\n", "\n").TrimEnd(), Get<string>(form, "rtfText").Replace("\r\n", "\n").TrimEnd());
			// After Load the values are pushed into the toolboxes and the text is rebuilt before
			// anything is read back.
			Call(form, "SetValuesToToolBoxes");
			form.RebuildModelRTF();

			OpenGLControl view = View(form);
			Assert.Equal(new float[] { 0.25f, 0.5f, 0.75f, 0 }, view.ClearColor);
			Assert.Equal(new float[] { 10, -20, 300 }, view.cam.position);
			Assert.Equal(new float[] { 0, 0.5f, 1 }, view.cam.up);
			Assert.Equal(new float[] { 0.5f, 0, -1 }, view.light0.direction);
			Assert.Equal(0.25f, Get<Material>(form, "material").DiffuseRate);
			// The space in "Save me" produces no letter model.
			Assert.Equal("Saveme", Letters(form));
			Assert.Equal(TextLayout.Center, Get<TextLayout>(form, "layout"));
			Assert.Equal(12.5f, Get<TextToolBox>(form, "ttb").Extrusion);

			string image = Path.Combine(Directory.CreateDirectory("images (1)").FullName, "red.png");
			new Bitmap(2, 2).Save(image, System.Drawing.Imaging.ImageFormat.Png);
			Get<Material>(form, "material").texture = new Texture2D(image, false);
			FileIO("Save", form, path);
			FileIO("Load", form, path);
			// After a save and load, the material's ImageFilePath is the full path of the image
			// under images (1).
			Assert.Equal(image, Get<Material>(form, "material").texture.ImageFilePath);

			// A missing file must raise FileNotFoundException, and a file with another header must
			// raise FileLoadException.
			Assert.Throws<FileNotFoundException>(() => FileIO("Load", form, Path.Combine(Environment.CurrentDirectory, "missing.smbd")));
			File.WriteAllText("other.smbd", "Metasequoia Document\r\n");
			Assert.Throws<FileLoadException>(() => FileIO("Load", form, "other.smbd"));
		}
	}

	[Fact]
	public void ViewMenuResetsCameraAndLightAndTogglesWireframe()
	{
		using (StringMQOBuilder form = Start())
		{
			OpenGLControl view = View(form);
			view.cam.RotateOnViewH(45);
			view.cam.Zoom(2);
			// The light's direction array is rotated in place, and the reset must bring it back to
			// 0, 0, -1.
			Vector.Rotate(view.light0.direction, new float[] { 0, 1, 0 }, 30);

			Call(form, "menuItemResetView_Click", null, EventArgs.Empty);

			Assert.Equal(view.camDefaultPos, view.cam.position);
			Assert.Equal(view.camDefaultCenter, view.cam.center);
			Assert.Equal(view.camDefaultUp, view.cam.up);
			Assert.Equal(new float[] { 0, 0, -1 }, view.light0.direction);

			ToolStripMenuItem wireFrame = Get<ToolStripMenuItem>(form, "menuItemWireFrame");
			// Reads the first letter's showWireFrame on each call, so each click's effect is seen.
			Func<bool> shown = () => ((MeshModel)view.outlineFontModel.Children[0]).mesh.showWireFrame;
			wireFrame.PerformClick();
			Assert.True(shown());
			wireFrame.PerformClick();
			Assert.False(shown());
		}
	}

	/// <summary>
	/// Sends a press at 100,100, one move by dx,dy and a release at the end, through the view's
	/// protected handlers with no real mouse.
	/// </summary>
	private static void Drag(OpenGLControl view, MouseButtons buttons, int dx, int dy)
	{
		Call(view, "OnMouseDown", new MouseEventArgs(buttons, 1, 100, 100, 0));
		Call(view, "OnMouseMove", new MouseEventArgs(buttons, 0, 100 + dx, 100 + dy, 0));
		Call(view, "OnMouseUp", new MouseEventArgs(buttons, 1, 100 + dx, 100 + dy, 0));
	}

	/// <summary>Mono's X11 driver answers Control.ModifierKeys from its keyboard state table.</summary>
	private static void HoldShift(bool down)
	{
		// XplatUIX11 exists only in Mono's X11 backend, so this helper works only there. A state
		// byte of 0x80 marks the key as down.
		object keyboard = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", Members).GetValue(null);
		Get<byte[]>(keyboard, "key_state_table")[(int)Keys.ShiftKey] = (byte)(down ? 0x80 : 0);
	}

	[Fact]
	public void MouseOrbitsPansZoomsAndShiftTurnsTheLight()
	{
		using (StringMQOBuilder form = Start())
		{
			Camera cam = View(form).cam;
			float distance = cam.GetDistanceFromCenter();
			float[] center = (float[])cam.center.Clone();
			float[] position = (float[])cam.position.Clone();

			// A right drag orbits: the eye moves while the centre and the distance stay put.
			Drag(View(form), MouseButtons.Right, 30, 10);
			Assert.NotEqual(position, cam.position);
			Assert.Equal(center, cam.center);
			Assert.Equal(distance, cam.GetDistanceFromCenter(), 2);

			// A left drag pans, moving the centre but keeping the distance.
			Drag(View(form), MouseButtons.Left, 30, 0);
			Assert.NotEqual(center, cam.center);
			Assert.Equal(distance, cam.GetDistanceFromCenter(), 2);

			// A wheel delta of 120, one notch, must bring the eye closer.
			Call(View(form), "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 100, 100, 120));
			Assert.True(cam.GetDistanceFromCenter() < distance);

			position = (float[])cam.position.Clone();
			float[] light = (float[])View(form).light0.direction.Clone();
			// With Shift held, a right drag must turn the light and leave the camera still. The
			// finally block releases Shift even if the drag throws, so later tests don't run with
			// it held.
			HoldShift(true);
			try
			{
				Drag(View(form), MouseButtons.Right, 30, 10);
			}
			finally
			{
				HoldShift(false);
			}
			Assert.Equal(position, cam.position);
			Assert.NotEqual(light, View(form).light0.direction);
		}
	}

	[Fact]
	public void TextToolBoxApplyRebuildsTheTextAndClosingUnchecksTheMenu()
	{
		using (StringMQOBuilder form = Start())
		{
			TextToolBox ttb = Get<TextToolBox>(form, "ttb");
			ttb.RTB.Text = "AB\nC";
			Get<ComboBox>(ttb, "comboBoxLayout").SelectedIndex = (int)TextLayout.Right;
			Get<NumericUpDown>(ttb, "numericExtrusion").Value = 30;

			Get<Button>(ttb, "buttonApply").PerformClick();

			TextModel[] letters = View(form).outlineFontModel.Children.Cast<TextModel>().ToArray();
			Assert.Equal("ABC", Letters(form));
			// Elements 4 and 5 of each letter's bounding box must differ by the extrusion of 30.
			Assert.All(letters, letter => Assert.Equal(30, letter.mesh.GetBoundingBox()[4] - letter.mesh.GetBoundingBox()[5], 3));
			Func<TextModel, float> rightEnd = letter => letter.position.positionWorld[0] + letter.Metrics.cellX;
			// With Right layout, B, which ends the first line, and C, which ends the second, share
			// a right end: world x plus cell width.
			Assert.Equal(rightEnd(letters[1]), rightEnd(letters[2]), 3);
			// C's line has one letter, so aligning right puts it to the right of A.
			Assert.True(letters[2].position.positionWorld[0] > letters[0].position.positionWorld[0]);

			ttb.Close();
			Assert.False(form.MenuTextChecked);
			form.MenuTextChecked = true;
			Assert.True(Get<TextToolBox>(form, "ttb").Visible);
			// Setting MenuTextChecked opens a new toolbox rather than showing the closed one
			// again.
			Assert.NotSame(ttb, Get<TextToolBox>(form, "ttb"));
		}
	}

	/// <summary>
	/// The average colour (red, green, blue) of the view's pixels that are not its background,
	/// every second pixel each way, and how many of those there are.
	/// </summary>
	private static float[] LetterColour(OpenGLControl view)
	{
		// Samples every second pixel each way, against the top-left pixel as background. A view
		// with no letter pixels divides by zero and gives NaN.
		Bitmap image = view.CaptureBackBuffer(true);
		Color background = image.GetPixel(0, 0);
		float[] sum = new float[4];
		for (int y = 0; y < image.Height; y += 2)
		{
			for (int x = 0; x < image.Width; x += 2)
			{
				Color c = image.GetPixel(x, y);
				if (c != background)
				{
					sum[0] += c.R;
					sum[1] += c.G;
					sum[2] += c.B;
					sum[3]++;
				}
			}
		}
		return new float[] { sum[0] / sum[3], sum[1] / sum[3], sum[2] / sum[3], sum[3] };
	}

	[Fact]
	public void MaterialToolBoxEditsTheTextsMaterialAndClosingUnchecksTheMenu()
	{
		using (StringMQOBuilder form = Start())
		{
			MaterialToolBox mtb = Get<MaterialToolBox>(form, "mtb");
			OpenGLControl view = View(form);
			view.Draw();
			float[] before = LetterColour(view);

			// ApplyColor sets the RGB of the material, and the expected value keeps an alpha of
			// 0.8.
			Call(mtb, "ApplyColor", Color.Red);
			Get<NumericUpDown>(mtb, "numericDiffuse").Value = 0.3m;

			Material material = ((MeshModel)view.outlineFontModel.Children[0]).mesh.Materials.Single();
			// The letters' mesh holds the very material the form keeps, so toolbox edits reach
			// every letter.
			Assert.Same(Get<Material>(form, "material"), material);
			Assert.Equal(new float[] { 1, 0, 0, 0.8f }, material.Color);
			Assert.Equal(0.3f, material.DiffuseRate);
			float[] after = LetterColour(view);
			// The starting letters are bluer than red, and after the edit red outweighs blue.
			Assert.True(before[2] > before[0]);
			Assert.True(after[0] > after[2]);

			mtb.Close();
			Assert.False(form.MenuMaterialChecked);
			// The menu item reopens the material toolbox after it was closed.
			Get<ToolStripMenuItem>(form, "menuItem_Material").PerformClick();
			Assert.True(Get<MaterialToolBox>(form, "mtb").Visible);
		}
	}
}
