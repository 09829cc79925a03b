/*
 * Holds the data of one face: its vertex indices, an optional face normal, uv, vertex normal and
 * vertex color arrays, and a material. Each constructor fills a different subset and leaves the
 * rest null; vertexColor is set only through its field. Clone copies the flat arrays when they are
 * present, passes the jagged arrays through ArrayCloner.Clone, and assigns the material as is.
 */
using System;

namespace GLSharp;

public class Primitive : ICloneable
{
    public int[] vertexIndex;
    public float[] faceNormal;
    public Material material;
    public float[][] uv;
    public float[][] vertexNormal;
    public float[][] vertexColor;

    public Primitive() { }

    public Primitive(int[] vertexIndex, float[][] uv, Material material)
    {
        this.vertexIndex = vertexIndex;
        this.uv = uv;
        this.material = material;
    }

    public Primitive(int[] vertexIndex, float[] faceNormal, float[][] uv, Material material)
    {
        this.vertexIndex = vertexIndex;
        this.faceNormal = faceNormal;
        this.uv = uv;
        this.material = material;
    }

    public Primitive(int[] vertexIndex, float[] faceNormal, float[][] vertexNormal, float[][] uv, Material material)
    {
        this.vertexIndex = vertexIndex;
        this.faceNormal = faceNormal;
        this.material = material;
        this.vertexNormal = vertexNormal;
        this.uv = uv;
    }

    public object Clone()
    {
        var c = new Primitive();
        // A null array stays null in the copy instead of throwing on Clone.
        if (vertexIndex != null)
        {
            c.vertexIndex = (int[])vertexIndex.Clone();
        }
        if (faceNormal != null)
        {
            c.faceNormal = (float[])faceNormal.Clone();
        }
        // The material is not cloned; the copy refers to the same value as the source.
        c.material = material;
        c.uv = ArrayCloner.Clone(uv);
        c.vertexNormal = ArrayCloner.Clone(vertexNormal);
        c.vertexColor = ArrayCloner.Clone(vertexColor);
        return c;
    }
}
