/*
 * Holds one outline as an ordered list of vertex arrays that callers build up, reorder or scale in
 * place before tessellation.
 */
using System;
using System.Collections.Generic;

namespace GLSharp
{
	/// <summary>
	/// A closed outline of vertices to be tessellated.
	/// </summary>
    public class Contour
    {
        public List<double[]> vertices = new List<double[]>();

        
    
        public void AddVertex(double[] vertex)
        {
            vertices.Add(vertex);
        }

        public void RemoveVertex(int index)
        {
            vertices.RemoveAt(index);
        }

        public void ReverseVerticesArray()
        {
            vertices.Reverse();
        }

        public void ScaleVertices(double scale)
        {
            // Scales x, y and z of each array in place, so every vertex needs at least three
            // elements.
            for (int i = 0; i < vertices.Count; i++)
            {
                vertices[i][0] *= scale;
                vertices[i][1] *= scale;
                vertices[i][2] *= scale;
            }
        }


    }
}
