/*
 * Checks that ModelCollection.Insert places models at the given index and that Clone returns a
 * separate list. It also checks that FindParent finds a child's parent at any depth, whatever the
 * parent is named.
 */
using System.Linq;
using IXLEZA;
using Xunit;

/// <summary>
/// The model tree that models, loaded models and text are held in.
/// </summary>
public class ModelTreeTests
{
	private static Model Named(string name)
	{
		Model model = new MeshModel();
		model.Name = name;
		return model;
	}

	[Fact]
	public void InsertPutsTheModelAtItsIndexAndACloneIsACollectionOfItsOwn()
	{
		ModelCollection models = new ModelCollection();
		models.Add(Named("b"));
		models.Add(Named("c"));

		models.Insert(0, Named("a"));
		// In a, b, c, index 2 falls before c, giving a, b, bc, c.
		models.Insert(2, Named("bc"));
		Assert.Equal(new[] { "a", "b", "bc", "c" }, models.Select(m => m.Name));

		ModelCollection copy = (ModelCollection)models.Clone();
		// Replacing a slot in the copy must leave the original's first entry as "a".
		copy[0] = Named("x");
		Assert.Equal("a", models[0].Name);
	}

	[Fact]
	public void FindParentFindsTheParentOfAChildWhateverTheParentIsNamed()
	{
		// An empty name on the root shows the search does not go by the parent's name.
		Model root = Named("");
		Model middle = Named("middle");
		Model leaf = Named("leaf");
		root.Children.Add(middle);
		middle.Children.Add(leaf);

		Assert.Same(root, root.FindParent(middle));
		Assert.Same(middle, root.FindParent(leaf));
	}
}
