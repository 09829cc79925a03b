/*
 * Wraps a native GLU tessellator handle and feeds it the vertices of every contour between begin
 * and end polygon calls, either to build a Mesh of triangles or to record GL drawing commands into
 * a display list. The two static Tessellate methods create an instance, set the winding rule and
 * normal, run one of the private passes and then dispose the native handle. Each pass installs its
 * own set of callbacks first: the mesh callbacks turn triangles, fans and strips into Primitive
 * index triples, while the draw callbacks forward vertices straight to GL. Vertices that the
 * tessellator makes at intersections are held through GCHandles; these are freed, and any reported
 * error is thrown, after the polygon ends.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GLSharp
{
    /// <summary>
    /// Tessellates contours with the GLU tessellator into a mesh or a display list.
    /// </summary>
    public class Tessellator : IDisposable
    {
        #region Private Fields (6)

        /// <summary>
        /// Each callback delegate is kept in a field so the garbage collector does not reclaim it
        /// while GLU still holds its function pointer.
        /// </summary>
        private Tessellator.TessCallBackBegin callbackBegin;
        private Tessellator.TessCallbackEnd callbackEnd;
        private Tessellator.TessCallBackVertex callbackVertex;
        private Tessellator.TessCallbackError callbackError;
        private Tessellator.TessCallbackCombine callbackCombine;

        /// <summary>
        /// Mesh under construction; it is set only during Tessellate(Material) and read by the mesh
        /// callbacks, which assume it is not null.
        /// </summary>
        private Mesh mesh;

        /// <summary>
        /// Native tessellator handle, created in the constructor and zeroed by Dispose.
        /// </summary>
        private IntPtr tessObj = IntPtr.Zero;

        /// <summary>
        /// Normal passed to TessNormal before the mesh pass; null leaves the normal as last set on
        /// the tessellator.
        /// </summary>
        private float[] tessFaceFrontDirection = new float[] { 0, 0, 1 };

        /// <summary>
        /// Handles to the vertices that the combine callbacks make, freed when the polygon ends
        /// </summary>
        private readonly List<GCHandle> combinedVertices = new List<GCHandle>();

        /// <summary>
        /// The error that the tessellator reported, thrown once the native call has returned
        /// </summary>
        private GLU.TessError? error;

        #endregion Private Fields

        #region Public Fields (2)

        /// <summary>
        /// Contours sent in array order, each as one GLU contour; null makes both passes do
        /// nothing.
        /// </summary>
        public Contour[] contour;
        /// <summary>
        /// When true, mesh.GenNormals runs after the mesh pass; the static mesh method sets it when
        /// no primitive normal is given.
        /// </summary>
        public bool autoGenNormals;

        // Callback delegates

        public delegate void TessCallbackEnd();

        #endregion Public Fields

        #region Delegates and Events (5)

        // Delegates (5) 

        public delegate void TessCallBackBegin( uint which );

        /// <summary>
        /// Called when the tessellator creates a vertex at an intersection or merge; the handler
        /// must set dataOut to data that the vertex callback can read in the same way as the data
        /// of an input vertex.
        /// </summary>
        public delegate void TessCallbackCombine(
                [MarshalAs( UnmanagedType.LPArray, SizeConst = 3 )] double[] coords,
                [MarshalAs( UnmanagedType.LPArray, SizeConst = 4 )] IntPtr[] data,
                [MarshalAs( UnmanagedType.LPArray, SizeConst = 4 )] float[] weight,
                ref IntPtr dataOut );

        public delegate void TessCallbackError( int err );

        public delegate void TessCallBackVertex( IntPtr data );

        #endregion Delegates

        #region Constructors (2)

        public Tessellator()
        {
            // The handle belongs to this instance and must be released with Dispose.
            this.tessObj = GLU.glu.NewTess();
        }

        #endregion Constructors

        #region Public Methods (10)

        /// <summary>
        /// The winding rule defines the interior of a polygon based on the orientation of the
        /// contours that comprise it. 
        /// </summary>
        public GLU.TessWinding Winding
        {
            get
            {
                double windingRule = 0;
                GLU.glu.GetTessProperty( this.tessObj, GLU.TessProperty.WINDING_RULE, ref windingRule );
                // GLU reports the property as a double, so it is cast to int before the enum cast.
                return ( GLU.TessWinding )( int )windingRule;
            }
            set
            {
                GLU.glu.TessProperty( this.tessObj, GLU.TessProperty.WINDING_RULE, value );
            }
        }


        public IntPtr TessObject
        {
            get { return tessObj; }
        }

        public float[] FaceFrontDirection
        {
            get
            {
                if (tessFaceFrontDirection == null) return null;
                // Returns a copy, so changing the result does not change the stored direction.
                return new float[] { tessFaceFrontDirection[0], tessFaceFrontDirection[1], tessFaceFrontDirection[2] };
            }
            set
            {
                // The caller's array itself is stored, so later changes the caller makes to it
                // also reach the mesh pass.
                tessFaceFrontDirection = value;

                if (value == null)
                {
                    // A zero normal lets GLU compute the polygon normal itself.
                    GLU.glu.TessNormal(tessObj, 0, 0, 0);
                    return;
                }

                Vector.Normalize(value);

                GLU.glu.TessNormal(tessObj, value[0], value[1], value[2]);
            }
        }

        public TessCallBackBegin CallbackBegin
        {
            get { return callbackBegin; }
            set
            {
                // Registers the delegate with the native tessellator immediately, replacing the
                // callback for the next polygon.
                callbackBegin = value;
                GLU.glu.TessCallback(tessObj, GLU.TessCallbackType.BEGIN, value);
            }
        }



        public TessCallbackEnd CallbackEnd
        {
            get { return callbackEnd; }
            set
            {
                callbackEnd = value;
                GLU.glu.TessCallback(tessObj, GLU.TessCallbackType.END, value);
            }
        }



        public TessCallBackVertex CallbackVertex
        {
            get { return callbackVertex; }
            set
            {
                callbackVertex = value;
                GLU.glu.TessCallback(tessObj, GLU.TessCallbackType.VERTEX, value);
            }
        }


        public TessCallbackError CallbackError
        {
            get { return callbackError; }
            set
            {
                callbackError = value;
                GLU.glu.TessCallback(tessObj, GLU.TessCallbackType.ERROR, value);
            }
        }


        public TessCallbackCombine CallbackCombine
        {
            get { return callbackCombine; }
            set
            {
                callbackCombine = value;
                GLU.glu.TessCallback(tessObj, GLU.TessCallbackType.COMBINE, value);
            }
        }

        /// <summary>
        /// Shared draw pass: wraps each contour in begin and end contour calls within one polygon
        /// and passes each vertex array as both coordinates and callback data; VertexGLDraw reads
        /// that data back as a double[].
        /// </summary>
        private void Tessellate()
        {
            if (contour == null)
            {
                return;
            }

            GLU.glu.TessBeginPolygon( this.tessObj, IntPtr.Zero );

            for ( int i = 0; i < contour.Length; i++ )
            {
                GLU.glu.TessBeginContour( this.tessObj );
                for ( int j = 0; j < contour[i].vertices.Count; j++ )
                {
                    double[] vertexCoord = contour[i].vertices[j];
                    GLU.glu.TessVertex( this.tessObj, vertexCoord, vertexCoord );
                }
                GLU.glu.TessEndContour( this.tessObj );
            }

            GLU.glu.TessEndPolygon( this.tessObj );
            // This runs after TessEndPolygon because the callbacks can use combined vertices until
            // the native call returns.
            EndPolygon();
        }

        /// <summary>
        /// Frees the combined vertices and throws the error that the tessellator reported, if any
        /// </summary>
        private void EndPolygon()
        {
            foreach (GCHandle handle in combinedVertices)
                handle.Free();
            // Clearing the list keeps a later polygon from freeing the same handles a second time.
            combinedVertices.Clear();
            if (error != null)
                throw new Exception(error.ToString());
        }

        /// <summary>
        /// Mesh pass: copies each input vertex into mesh.Vertexes and sends its position in that
        /// list as callback data, so every Primitive index points into mesh.Vertexes.
        /// </summary>
        private Mesh Tessellate(Material material)
        {

            CallbackBegin = new TessCallBackBegin( this.BeginMesh );
            CallbackEnd = new TessCallbackEnd( this.EndMesh );
            CallbackVertex = new TessCallBackVertex( this.VertexMesh );
            CallbackError = new TessCallbackError( this.Error );
            CallbackCombine = new TessCallbackCombine( this.CombineMesh );

            mesh = new Mesh();

            // The material is added even when contour is null, and the mesh callbacks always read
            // Materials[0].
            mesh.Materials.Add(material);
            Mesh returnMesh = mesh;

            if (contour == null)
            {
                mesh = null;
                return returnMesh;
            }

            // set the face normal
            if (tessFaceFrontDirection != null) 
                GLU.glu.TessNormal(tessObj, 
                    tessFaceFrontDirection[0], 
                    tessFaceFrontDirection[1], 
                    tessFaceFrontDirection[2] );

            GLU.glu.TessBeginPolygon(this.tessObj, IntPtr.Zero);

            // Counts across all contours; for example, contours of 4 and 3 vertices give indices 0
            // to 3, then 4 to 6, matching their places in the new mesh.Vertexes.
            int vertexIndex = 0;
            for (int i = 0; i < contour.Length; i++)
            {
                GLU.glu.TessBeginContour(this.tessObj);
                for (int j = 0; j < contour[i].vertices.Count; j++)
                {
                    double[] vertexCoord = contour[i].vertices[j];

                    // copy vertexCoord into mesh.Vertices (Warning double->float converion problem!)
                    mesh.Vertexes.Add(new float[3] { (float)vertexCoord[0], (float)vertexCoord[1], (float)vertexCoord[2] });

                    // make a refrence to this version of vertex[] using i as the index
                    int index = vertexIndex++;

                    // send the vertex to the tessellator with its mesh index as data
                    GLU.glu.TessVertex(tessObj, vertexCoord, index);
                }
                GLU.glu.TessEndContour(this.tessObj);
            }

            GLU.glu.TessEndPolygon(this.tessObj);
            // If an error was reported, EndPolygon throws here, so normal generation is skipped.
            EndPolygon();

            if (autoGenNormals)
                mesh.GenNormals();

            // dont keep mesh variable open incase function called again
            mesh = null;

            return returnMesh;
        }

        /// <summary>
        /// Display-list pass: runs the shared pass while the list is compiling, so the GL Begin,
        /// Vertex and End calls made by the callbacks are recorded into the list.
        /// </summary>
        private DisplayList Tessellate( string displaylistName )
        {
      
            this.CallbackBegin = new TessCallBackBegin( this.BeginGLDraw );
            this.CallbackEnd = new TessCallbackEnd( this.EndGLDraw );
            this.CallbackVertex = new TessCallBackVertex( this.VertexGLDraw );
            this.CallbackCombine = new TessCallbackCombine( this.CombineGLDraw );
            this.CallbackError = new TessCallbackError( this.Error );

            DisplayList displayList = new DisplayList( displaylistName );

            displayList.NewList( GL.ListMode.COMPILE );

            try
            {
                this.Tessellate();
            }
            catch ( Exception e )
            {
                throw ( e );
            }
            finally
            {
                // The list is closed even when tessellation throws, so GL is not left compiling a
                // list.
                displayList.EndList();
            }

            return displayList;
        }

        #region Member fields for VertexMesh
        /// <summary>
        /// State carried between vertex callbacks: the current mode, the fan centre, the last two
        /// strip vertices and the number of vertices since BeginMesh.
        /// </summary>
        GL.BeginMode primitiveType;
        int fanIndex;
        int stripIndex1;
        int stripIndex2;
        int vCount;
        // facenormal should be set with a call to TessNormal normal 
        // before the creation of the tessellator
        // this is just a shortcut so we don't have to bother passing this to
        // vertexMesh so we can add it to the Primitive class           

        #endregion

        void BeginMesh( uint mode )
        {
            GL.BeginMode primitive = ( GL.BeginMode )mode;

            switch ( primitiveType )
            {
                case GL.BeginMode.TRIANGLES:
                    break;
                case GL.BeginMode.TRIANGLE_STRIP:
                    break;
                case GL.BeginMode.TRIANGLE_FAN:
                    break;
            }
            // Stores the mode that GLU starts and restarts the count, so each fan or strip is
            // decoded from its own first vertex.
            primitiveType = primitive;
            vCount = 0;
        }

        void EndMesh()
        {
            switch ( primitiveType )
            {
                case GL.BeginMode.TRIANGLES:
                    break;
                case GL.BeginMode.TRIANGLE_STRIP:
                    break;
                case GL.BeginMode.TRIANGLE_FAN:
                    break;
            }
            vCount = 0;
        }

        /// <summary>
        /// Normal given to every Primitive; the static mesh method replaces it with the caller's
        /// primitiveNormal, which may be null.
        /// </summary>
        float[] faceNormal = new float[] { 0, 0, 1 };
        float[] FaceNormal
        {
            get {
                if (faceNormal == null) return null;
                // Each read returns a new copy, so no two primitives share one normal array.
                return new float[] { faceNormal[0], faceNormal[1], faceNormal[2] };
            }
        }
        float[][] VertexNormals
        {
            get
            {
                if (FaceNormal == null) return null;
                // One normal per triangle corner, each a separate copy of the face normal, or null
                // when there is no face normal.
                return new float[][] { FaceNormal, FaceNormal, FaceNormal};
            }
        }

        void VertexMesh( IntPtr data )
        {
            // The data is expected to be a GCHandle pointer to a boxed int index into
            // mesh.Vertexes, as CombineMesh makes.
            int index = (int)GCHandle.FromIntPtr( data ).Target;

            switch ( primitiveType )
            {
                case GL.BeginMode.TRIANGLES:
                    // Every three vertices form one triangle: the first creates a Primitive with
                    // placeholder indices, the next two fill them in, and the count wraps back to
                    // 0.
                    if ( vCount == 0 )
                    {
                        mesh.Primitives.Add( new Primitive( new int[]{ index, 0, 0 }, FaceNormal, VertexNormals, null, mesh.Materials[0] ) );
                    }
                    else if ( vCount == 1 )
                    {
                        mesh.Primitives[mesh.Primitives.Count - 1].vertexIndex[1] = index;
                    }
                    else if ( vCount == 2 )
                    {
                        mesh.Primitives[mesh.Primitives.Count - 1].vertexIndex[2] = index;
                    }
                    vCount++;
                    if ( vCount == 3 ) vCount = 0;
                    break;

                case GL.BeginMode.TRIANGLE_FAN:
                    // The first vertex is the fan centre; each vertex after the third adds a
                    // triangle of the centre, the last corner of the previous triangle and itself,
                    // so v0 to v3 give (v0,v1,v2) and (v0,v2,v3).
                    if ( vCount == 0 )
                    {
                        fanIndex = index;
                        mesh.Primitives.Add( new Primitive( new int[]{ index, 0, 0 }, FaceNormal, VertexNormals, null, mesh.Materials[0] ) );
                    }
                    else if ( vCount == 1 )
                    {
                        mesh.Primitives[mesh.Primitives.Count - 1].vertexIndex[1] = index;
                    }
                    else if ( vCount == 2 )
                    {
                        mesh.Primitives[mesh.Primitives.Count - 1].vertexIndex[2] = index;
                    }
                    else if ( vCount >= 3 )
                    {
                        Primitive prim1 = mesh.Primitives[mesh.Primitives.Count - 1];
                        mesh.Primitives.Add( new Primitive( new int[]{ fanIndex, prim1.vertexIndex[2], index }, FaceNormal, VertexNormals, null, mesh.Materials[0] ) );
                    }
                    vCount++;
                    break;

                case GL.BeginMode.TRIANGLE_STRIP:
                    if ( vCount == 0 )
                    {
                        mesh.Primitives.Add( new Primitive( new int[]{ index, 0, 0 }, FaceNormal, VertexNormals, null, mesh.Materials[0] ) );
                    }
                    else if ( vCount == 1 )
                    {
                        mesh.Primitives[mesh.Primitives.Count - 1].vertexIndex[1] = index;
                    }
                    else if ( vCount == 2 )
                    {
                        mesh.Primitives[mesh.Primitives.Count - 1].vertexIndex[2] = index;
                    }
                    else if ( vCount >= 3 )
                    {
                        // From the fourth vertex on, each vertex makes a triangle with the two
                        // before it, swapping their order on odd counts to keep one winding: v3
                        // gives (v2,v1,v3) and v4 gives (v2,v3,v4).
                        int rem = 0;
                        Math.DivRem( vCount, 2, out rem );
                        if ( rem == 0 )
                        {
                            mesh.Primitives.Add( new Primitive( new int[]{ stripIndex1, stripIndex2, index }, FaceNormal, VertexNormals, null, mesh.Materials[0] ) );
                        }
                        else
                        {
                            mesh.Primitives.Add( new Primitive( new int[]{ stripIndex2, stripIndex1, index }, FaceNormal, VertexNormals, null, mesh.Materials[0] ) );
                        }
                    }
                    // Updated for every vertex, the first three included, so the last two are
                    // always at hand.
                    stripIndex1 = stripIndex2;
                    stripIndex2 = index;
                    vCount++;
                    break;
            }
        }

        void CombineMesh( [MarshalAs( UnmanagedType.LPArray, SizeConst = 3 )] double[] coords,
                            [MarshalAs( UnmanagedType.LPArray, SizeConst = 4 )] IntPtr[] data,
                            [MarshalAs( UnmanagedType.LPArray, SizeConst = 4 )] float[] weight,
                            ref IntPtr dataOut )
        {
            // set the vertex coord
            mesh.Vertexes.Add( new float[] { ( float )coords[0], ( float )coords[1], ( float )coords[2] } );

            // set the dataOut to the index of the vertex we just added
            // since we know this is where its going to be in our vertex list
            int index = mesh.Vertexes.Count - 1;
            GCHandle handle = GCHandle.Alloc( index );
            // The handle keeps the boxed index alive until EndPolygon frees it.
            combinedVertices.Add( handle );
            dataOut = GCHandle.ToIntPtr( handle );
        }

        #region GLDraw TessCallbacks

        /// <summary>
        /// Callback which allows the end user to draw there vertex data via the calls
        /// BeginGLDraw( VertexArray[i] ); VertexGLDraw( (float[])data[] );
        /// </summary>
        public void BeginGLDraw( uint mode )
        {
            // The mode from GLU goes straight to GL.Begin.
            GL.gl.Begin( ( GL.BeginMode )mode );
        }

        /// <summary>
        /// Callback which allows the user to finish drawing there vertex data
        /// </summary>
        public void EndGLDraw()
        {
            GL.gl.End();
        }


        /// <summary>
        /// passed to each vertex call in BeginGLDraw( VertexArray[] )
        /// ie. GL.gl.Vertex3( (float[])data[i] );
        /// </summary>
        /// <param name="data"></param>
        public void VertexGLDraw( IntPtr data )
        {
            // The data is expected to be a GCHandle pointer to a double[], either an input vertex
            // array from the draw pass or coords from CombineGLDraw.
            var item = (double[])GCHandle.FromIntPtr( data ).Target;
            GL.gl.Vertex3( item );
        }

        /// <summary>
        /// The User can not actually create there own verticies when tessellating
        /// but can redirect when GLU dose such behind your back via the tessellator
        /// by simply overloading this callback and setting the dataOut to whatever 
        /// they like
        /// </summary>
        /// <param name="coords"></param>
        /// <param name="vertexData"></param>
        /// <param name="weights"></param>
        /// <param name="dataOut"></param>
        private void CombineGLDraw( 
            [MarshalAs( UnmanagedType.LPArray, SizeConst = 3 )] double[] coords,
            [MarshalAs( UnmanagedType.LPArray, SizeConst = 4 )] IntPtr[] data,
            [MarshalAs( UnmanagedType.LPArray, SizeConst = 4 )] float[] weight,
            ref IntPtr dataOut )
        {
            // Custom code driving the vertex generation here, 
            // otherwise just the same code as import Tessellate
            // just does not update the new vertex in the user vertex list;
            // the tessellator draws it through the vertex callback

            GCHandle handle = GCHandle.Alloc( coords );
            // A handle to coords is returned so VertexGLDraw can read the new position as a
            // double[]; EndPolygon frees it.
            combinedVertices.Add( handle );
            dataOut = GCHandle.ToIntPtr( handle );
        }

        #endregion

        public void Error( int err )
        {
            // A later error overwrites an earlier one, so only the last is thrown.
            error = ( GLU.TessError )err;
        }

        /// <summary>
        /// Builds a mesh with a new tessellator: primitiveNormal becomes every triangle's normal,
        /// and when it is null, normals are generated instead. The native tessellator is released
        /// whether or not tessellation throws.
        /// </summary>
        public static Mesh Tessellate(
           Contour[] contour,
           GLU.TessWinding windingRule,
           float[] faceFrontDirection,
           Material material,
           float[] primitiveNormal)
        {
            Tessellator tessellator = new Tessellator();

            tessellator.contour = contour;
            tessellator.Winding = windingRule;
            tessellator.FaceFrontDirection = faceFrontDirection;
            tessellator.faceNormal = primitiveNormal;
            tessellator.autoGenNormals = (primitiveNormal == null);

            Mesh mesh = null;
            try
            {
                mesh = tessellator.Tessellate(material);
            }
            catch (Exception e)
            {
                mesh = null;
                throw (e);
            }
            finally
            {
                tessellator.Dispose();
            }

            return mesh;
        }

        /// <summary>
        /// Compiles the contours into a named display list with a new tessellator that is released
        /// even on failure; only the normal set through FaceFrontDirection applies here.
        /// </summary>
        public static DisplayList Tessellate(
          Contour[] contour,
          GLU.TessWinding windingRule,
          float[] normal,
          string displayListName )
        {
            Tessellator tessellator = new Tessellator();

            tessellator.Winding = windingRule;
            tessellator.contour = contour;
            tessellator.FaceFrontDirection = normal;

            DisplayList displayList = null;
            try
            {
                displayList = tessellator.Tessellate( displayListName );
            }
            catch ( Exception e )
            {
                displayList = null;
                throw ( e );
            }
            finally
            {
                tessellator.Dispose();
            }

            return displayList;
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Zeroing the handle makes a second Dispose call do nothing.
            if (tessObj != IntPtr.Zero)
            {
                GLU.glu.DeleteTess(tessObj);
                tessObj = IntPtr.Zero;
            }
        }

        #endregion
    }

   
    #endregion Public Methods
}
