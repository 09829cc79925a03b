/*
 * Checks the strings and states read back through the GL and GLU wrappers; GLU is queried before
 * any window exists, GL while a GLWindow is open.
 */
using GLSharp;
using Xunit;

/// <summary>
/// What the GL and GLU wrappers read back from the libraries.
/// </summary>
public class WrapperTests
{
	[Fact]
	public void StringsAndStatesComeBackAsTheLibrariesGiveThem()
	{
		Assert.Equal("out of memory", GLU.glu.ErrorString(GLU.GLUErrors.OUT_OF_MEMORY));
		Assert.Matches(@"^\d+\.\d+", GLU.glu.GetString(GLU.StringName.VERSION));

		using (GLWindow window = new GLWindow())
		{
			Assert.Matches(@"^\d+\.\d+", GL.gl.GetString(GL.StringName.VERSION));

			// A one-element array takes the single boolean that DEPTH_TEST reports, read after
			// enabling and again after disabling.
			bool[] depthTest = new bool[1];
			GL.gl.Enable(GL.EnableCapability.DEPTH_TEST);
			GL.gl.GetBoolean(GL.GetTarget.DEPTH_TEST, depthTest);
			Assert.True(depthTest[0]);
			GL.gl.Disable(GL.EnableCapability.DEPTH_TEST);
			GL.gl.GetBoolean(GL.GetTarget.DEPTH_TEST, depthTest);
			Assert.False(depthTest[0]);
		}
	}
}
