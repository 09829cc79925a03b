using System;
using System.Drawing;
using System.Linq;
using GLSharp;
using IXLEZA;
using Xunit;

public class TextModelTests
{
	private static double SignedArea(float[] a, float[] b, float[] c)
	{
		// Half the 2D cross product is positive when a, b, c run anticlockwise.
		return ((b[0] - a[0]) * (c[1] - a[1]) - (b[1] - a[1]) * (c[0] - a[0])) / 2;
	}

	// "Times" is a CFF font here (cubic curves), "DejaVu Sans" a TrueType one (quadratic curves).
	[Theory]
	[InlineData("Times")]
	[InlineData("DejaVu Sans")]
	public void EachCharacterBecomesAnExtrudedLetterAndASpaceNone(string family)
	{
		using (GLWindow window = new GLWindow())
		{
			Font font = new Font(family, 12, FontStyle.Bold);
			Material material = new Material("material", Color.MediumBlue, 0.8f);
			TextModel text = new TextModel(window.Context.HDC, TextLayout.Left, false, 0, 0, new Position(), "");

			// The front lies at z = 0 and the back at z = -20, the depth passed here.
			text.AddText(" O A", font, 50, 20, 4, material);
			text.LayOut();

			Assert.Equal(" O A", string.Concat(text.Children.Cast<TextModel>().Select(c => c.Character)));
			// a space has no shape but the font's advance, leading the text or not
			TextModel[] spaces = { (TextModel)text.Children[0], (TextModel)text.Children[2] };
			Assert.All(spaces, space => Assert.Empty(space.mesh.Primitives));
			Assert.InRange(spaces[0].Metrics.cellX, 5, 25);
			Assert.Equal(spaces[1].Metrics.cellX, spaces[0].Metrics.cellX, 3);
			Mesh letter = ((TextModel)text.Children[1]).mesh;
			float[] box = letter.GetBoundingBox();
			// A front face has every vertex at z = 0 and a back face every vertex at -20; all
			// other faces are sides.
			Primitive[] front = letter.Primitives.Where(p => p.vertexIndex.All(v => letter.Vertexes[v][2] == 0)).ToArray();
			Primitive[] back = letter.Primitives.Where(p => p.vertexIndex.All(v => letter.Vertexes[v][2] == -20)).ToArray();
			Primitive[] sides = letter.Primitives.Except(front).Except(back).ToArray();
			Assert.NotEmpty(front);
			Assert.Equal(front.Length, back.Length);
			Assert.All(front, p => Assert.Equal(new float[] { 0, 0, 1 }, p.faceNormal));
			Assert.All(back, p => Assert.Equal(new float[] { 0, 0, -1 }, p.faceNormal));
			Assert.All(sides, p => Assert.Equal(0, p.faceNormal[2], 4));
			// The sides close the letter and face out: by the divergence theorem on (x, y, 0),
			// their flux is twice the letter's volume.
			Func<int, float[]> at = v => letter.Vertexes[v];
			// Only the first three vertices are read, so the front faces are taken to be
			// triangles. Volume is the depth times the front's area.
			double volume = 20 * front.Sum(p => SignedArea(at(p.vertexIndex[0]), at(p.vertexIndex[1]), at(p.vertexIndex[2])));
			// Each side contributes its normal dotted with its centroid, times the first edge's
			// length, times the depth of 20.
			double flux = 20 * sides.Sum(p => Vector.Dot(p.faceNormal, Vector.GetAverage(p.vertexIndex.Select(at).ToArray()))
				* Math.Sqrt(Vector.GetLength2(Vector.GetTranslated_R(at(p.vertexIndex[0]), at(p.vertexIndex[1])))));
			// The ratio must match 1 to two decimal places.
			Assert.Equal(1, flux / (2 * volume), 2);
			Assert.InRange(box[0] - box[1], 10, 50);

			// A zero in the place of 50 is rejected.
			Assert.Throws<ArgumentException>(() => text.AddText("x", font, 0, 20, 4, material));
		}
	}

	// Layout and the form's centring rest on each letter's origin: the top left of its outline,
	// left of the pen for "j", below the baseline for "_".
	[Fact]
	public void ALettersOriginIsTheTopLeftOfItsOutline()
	{
		using (GLWindow window = new GLWindow())
		{
			TextModel text = new TextModel(window.Context.HDC, TextLayout.Left, false, 0, 0, new Position(), "");
			text.AddText("j_", new Font("Times", 12), 50, 20, 4, new Material("material", Color.MediumBlue, 0.8f));
			text.LayOut();

			Assert.All(text.Children.Cast<TextModel>(), letter =>
			{
				float[] box = letter.mesh.GetBoundingBox();
				Assert.Equal(box[1], letter.Metrics.originX, 3);
				Assert.Equal(box[2], letter.Metrics.originY, 3);
			});
			// The hook of "j" reaches left of the pen, so its originX is negative.
			Assert.True(((TextModel)text.Children[0]).Metrics.originX < 0);
			// "_" lies below the baseline, so its originY is negative.
			Assert.True(((TextModel)text.Children[1]).Metrics.originY < 0);
		}
	}

	// A single line runs along x, or down when vertical; a model that is not text is passed over.
	[Fact]
	public void ASingleLineRunsRightOrDownWhenVertical()
	{
		using (GLWindow window = new GLWindow())
		{
			TextModel text = new TextModel(window.Context.HDC, TextLayout.SingleLine, false, 0, 0, new Position(), "");
			text.AddText("AB", new Font("Times", 12), 50, 20, 4, new Material("material", Color.MediumBlue, 0.8f));
			// A child that is not a TextModel must be passed over by LayOut.
			text.Children.Add(new MeshModel());
			Func<int, float[]> at = i => ((TextModel)text.Children[i]).LayoutPosition.positionWorld;

			text.LayOut();
			Assert.True(at(1)[0] > at(0)[0]);
			Assert.Equal(at(0)[1], at(1)[1]);

			Metrics metrics;
			System.Collections.Generic.List<Metrics> lines;
			// The static overload with vertical set lays out the same children again, so B now
			// sits below A.
			TextModel.LayOut(text.Children, TextLayout.SingleLine, true, 0, 0, out metrics, out lines);
			Assert.True(at(1)[1] < at(0)[1]);
			Assert.Equal(at(0)[0], at(1)[0], 3);
			// A vertical line is taller than it is wide.
			Assert.True(metrics.blackBoxY > metrics.blackBoxX);
		}
	}
}
