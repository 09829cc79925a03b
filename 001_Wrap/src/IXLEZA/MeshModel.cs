/*
 * Reads MQO text model files into a tree of MeshModel nodes, pushes display settings down that
 * tree, clones subtrees and writes trees back out as MQO text. Loading runs through the file
 * constructor: it checks the header, builds the material table with ReadMaterialFromLine, reads
 * each Object block with ReadMQObjectFromFile, which calls ParsePrimitiveLine per face line, hangs
 * each object into the hierarchy by its depth and bakes scale and local transforms into the
 * vertices before FinishLoading resets the local transforms. Saving collects the distinct
 * materials with GetAllMaterials, writes them with WriteMaterials and WriteMaterial, then walks
 * the flattened hierarchy with a matrix stack keyed on depth and writes each object with
 * WriteMQObject, WriteVertexes and WriteFaces. The static ignoreTextureFileException flag is read
 * by ReadMaterialFromLine, and the process-wide current directory is switched to the model's
 * folder for the whole load so relative texture names resolve there.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace IXLEZA
{
    /// <summary>
    /// gl sharpのMeshを保持して描画をまとめて行うためのクラスです。
    /// 
    /// </summary>
    [Serializable()]
    public partial class MeshModel : Model, ICloneable
    {        
        /// <summary>
        /// Meshの参照です
        /// </summary>
        public GLSharp.Mesh mesh;
        /// <summary>
        /// Static, so one setting covers every load in the process; ReadMaterialFromLine reads it
        /// when a texture file is missing or has an unsupported extension and either rethrows or
        /// falls back to an untextured material.
        /// </summary>
        private static bool ignoreTextureFileException;

        /// <summary>
        /// MQOからのモデル読み込み時にテクスチャ読み込みの失敗を無視することを
        /// 指定するかを取得または設定します
        /// </summary>
        public static bool IgnoreMQOTextureFileLoadException
        {
            get { return ignoreTextureFileException; }
            set { ignoreTextureFileException = value; }
        }
        
        /// <summary>
        /// 空のModelを生成します。
        /// </summary>
        public MeshModel()
        {
            // A null mesh makes Draw do nothing, and the recursive setters skip this node while
            // still passing settings to its children; ReadMQObjectFromFile uses this constructor
            // and assigns a mesh right after.
            this.mesh = null;
            name = "no_name";
        }

        /// <summary>
        /// mqoファイルと現在の位置情報を全てデフォルトにしてから、MeshModelを生成します。
        /// </summary>
        /// <param name="mqoFilePath">読み込むmqoファイルのパスです</param>
        /// <param name="scale">モデルの大きさです</param>        
        /// <exception cref="System.Exception">読み込みファイルがMQO形式でないか、読み込みに失敗した場合に発生します</exception>
        /// <exception cref="System.IO.FileNotFoundException">読み込むmqoファイルが見つからない場合に発生します</exception>
        public MeshModel(string mqoFilePath, string name, float scale, bool visible)
        {
            // Declared outside the try so the finally block can close it whether parsing succeeds
            // or throws.
            StreamReader sr = null;
            // Checked before the try, so a missing file surfaces as a plain FileNotFoundException
            // rather than being wrapped, and the current directory has not been touched yet.
            if (!File.Exists(mqoFilePath))
                throw new FileNotFoundException("ファイルが見つかりません。 : " + mqoFilePath, mqoFilePath);
            this.name = name;
            // Only the root built here gets these values directly; objects read from the file get
            // lighting from ReadMQObjectFromFile.
            carrier = true;
            lighting = true;
            // Saved so the finally block can put the process-wide current directory back after the
            // load, on success or failure.
            string currentDirectory = Environment.CurrentDirectory;

            try
            {
                sr = new StreamReader(mqoFilePath, System.Text.Encoding.Default);
                string directoryPath = Path.GetDirectoryName(Path.GetFullPath(mqoFilePath));
                // Texture names inside material lines are tested with File.Exists in
                // ReadMaterialFromLine, so switching here makes relative names resolve against the
                // MQO file's own folder; the change affects the whole process until the finally
                // block restores it.
                Environment.CurrentDirectory = directoryPath;
                // On an empty file ReadLine returns null, the Contains call then throws, and the
                // catch below reports it as a load failure.
                string line = sr.ReadLine();
                if (!line.Contains("Metasequoia Document"))
                {
                    sr.Close();
                    // Thrown inside the try, so callers receive it as the inner exception of
                    // "Loading mqo file failed.".
                    throw new Exception("This file is not mqo file.");
                }
                
                // Stays null until a Material chunk is read; objects met before any Material chunk
                // get a one-entry table holding only the white default.
                GLSharp.Material[] materials = null;

                // Cursor into the hierarchy: it holds the most recently placed object, and each
                // new object's depth is compared against it to decide where that object goes.
                MeshModel parent = this;

                // Runs to the end of the stream; ReadMQObjectFromFile consumes every line of an
                // Object block, so this loop only sees top-level chunk lines.
                while((line = sr.ReadLine()) != null)
                {
                    // マテリアルを識別して取得
                    if (line.IndexOf("Material") >= 0)
                    {
                        // The count is the second space-separated token, so "Material 3 {" gives
                        // 3; the table gets one extra slot so index num can hold the white
                        // default, which ParsePrimitiveLine uses for faces without an M(...) entry
                        // because its default index is Length - 1.
                        int num = Convert.ToInt32(line.Split(new Char[] { ' ' })[1]);
                        materials = new GLSharp.Material[num + 1];
                        for (int i = 0; i < num; i++)
                        {
                            line = sr.ReadLine();
                            // Each of the next num lines holds exactly one material definition.
                            materials[i] = ReadMaterialFromLine(line);
                        }
                        // Filling the last slot keeps the default material index valid even when a
                        // file declares zero materials.
                        materials[num] = GLSharp.Material.GetWhiteDefaultMaterial();
                        // Consumes the closing brace of the Material chunk so it is not seen by
                        // the outer loop.
                        line = sr.ReadLine();
                    }
                    // オブジェクトを識別して取得する
                    else if (line.IndexOf("Object") >= 0)
                    {
                        // With a one-entry table, ParsePrimitiveLine's default index Length - 1 is
                        // 0, so faces still get a material when the file has no Material chunk.
                        if (materials == null)
                            materials = new GLSharp.Material[] { GLSharp.Material.GetWhiteDefaultMaterial() };

                        // Takes the text between the first pair of double quotes: `Object "arm" {`
                        // splits on '"' into "Object ", "arm", " {", and index 1 is arm.
                        string objName = line.Trim().Split(new Char[] { '"' })[1];
                        // The stream is positioned just after the Object line; the call returns
                        // once the object's matching closing brace has been read, and the SMOOTH
                        // passed here is only the starting value that an object's shading line can
                        // replace.
                        MeshModel mo = ReadMQObjectFromFile(sr, objName, GL.ShadingModel.SMOOTH, materials, scale);

                        // 新しいオブジェクトがそのまま親子関係を決めます
                        if (mo.depth == -1)
                        {
                            // depthが見つからない
                            mo.depth = 0;
                            // An object without a depth line keeps depth -1 from
                            // ReadMQObjectFromFile; it is set to 0 and placed directly under this
                            // root.
                            children.Add(mo);
                        }
                        // depth指定がある時

                        // 今のディレクトリ状態がそのまま親子関係にある時
                        else if(mo.depth == parent.depth)
                        {
                            //同階層
                            parent.parent.AddChild(mo);
                            // Same depth as the cursor means a sibling, so it joins the cursor's
                            // parent and becomes the new cursor.
                            parent = mo;
                        }
                        else if (mo.depth == parent.depth + 1)
                        {
                            // 子階層
                            parent.children.Add(mo);
                            // Exactly one level deeper means a child of the cursor; it then
                            // becomes the cursor so its own children can attach under it.
                            parent = mo;
                        }
                        // 今のディレクトリ状態を遡る時
                        else if (mo.depth < parent.depth)
                        {
                            // 親階層へさかのぼる
                            int revertCount = parent.depth - mo.depth;
                            // Walks the cursor up revertCount parents, then attaches as a sibling
                            // of that node; for a cursor at depth 3 and a new object at depth 1,
                            // revertCount is 2, the cursor reaches its depth-1 ancestor and the
                            // new object joins that ancestor's parent.
                            for (int r = 0; r < revertCount; r++)
                                parent = (MeshModel)parent.parent;

                            parent.parent.AddChild(mo);
                            parent = mo;
                        }
                        // Places the object directly under this root when none of the branches
                        // above gave it a parent, for example when its depth is two or more levels
                        // deeper than the cursor.
                        if (mo.parent == null) children.Add(mo);
                        // メッシュの変形
                        if (mo.mesh != null)
                        {                            
                            // Normals are generated from the raw file vertices before any scaling
                            // or transform is applied to them.
                            mo.mesh.GenNormals();
                            // The load scale is baked into the vertex coordinates; the world and
                            // local positions are scaled by the same factor next so they stay
                            // consistent with the vertices.
                            mo.mesh.ScaleVertices(scale, scale, scale);
                            // 位置情報の変形
                            GLSharp.Vector.Multiply(mo.position.positionWorld, scale);
                            // Scales the local offset too, since it is the negated file
                            // translation and is translated into the local matrix below.
                            GLSharp.Vector.Multiply(mo.position.positionLocal, scale);
                            
                            // 拡大縮小を親とあわせたときの位置のずれを取ります
                            float[] tmpWorldPosition = (float[])mo.position.positionWorld.Clone();
                            
                            // Combines the object's own scale with its parent's scale component by
                            // component, so scale accumulates down the hierarchy; this reads
                            // mo.parent, which the depth placement above has just set.
                            GLSharp.Vector.Scale(mo.position.scale, mo.parent.position.scale[0], mo.parent.position.scale[1], mo.parent.position.scale[2]);
                            // The world position gets the same parent scale; the unscaled copy
                            // taken just before lets the next step measure how far this moved the
                            // object.
                            GLSharp.Vector.Scale(mo.position.positionWorld, mo.parent.position.scale[0], mo.parent.position.scale[1], mo.parent.position.scale[2]);
                            // The result of GetTranslated_R on the unscaled copy and the scaled
                            // world position is translated into the local matrix, so the offset
                            // introduced by the parent scale becomes part of the transform that is
                            // baked into the vertices.
                            float[] move = GLSharp.Vector.GetTranslated_R(tmpWorldPosition, mo.position.positionWorld);
                            // Applied before the local translation and the parent's matrix, so
                            // this offset sits innermost in the composed local transform.
                            GLSharp.Matrix.Translate(mo.position.rotationMatrixLocal, move[0], move[1], move[2]);
                            // 拡大縮小終わり

                            // ローカル位置を親と同期させます
                            GLSharp.Matrix.Translate(mo.position.rotationMatrixLocal,
                                mo.position.positionLocal[0],
                                mo.position.positionLocal[1],
                                mo.position.positionLocal[2]);
                            
                            // Appends the parent's already accumulated local matrix; parents are
                            // processed before their children because objects arrive in file
                            // order, so the product grows down the chain from the root.
                            GLSharp.Matrix.Multiply(mo.position.rotationMatrixLocal, mo.parent.position.rotationMatrixLocal);

                            // Bakes the accumulated local matrix into the vertices; FinishLoading
                            // later resets the local matrices to identity so this transform is not
                            // applied a second time when drawing.
                            mo.mesh.TransformVertices(mo.position.rotationMatrixLocal);

                            // 描画速度向上のためにプリミティブを並び替える
                            mo.mesh.SortPrimitives();
                        }
                    }
                }
                // Closing here and again in finally is harmless because closing an already closed
                // StreamReader has no further effect.
                sr.Close();
            }
            catch (Exception e) { throw new Exception("Loading mqo file failed.", e); }
            finally
            {
                // Runs on both success and failure, so a failed load never leaves the process in
                // the model's folder.
                Environment.CurrentDirectory = currentDirectory;
                if (sr != null) sr.Close();
            }

            // 追加情報がないモデルは、ここで位置を計算し直して変形を終了させる
            FinishLoading();
            // Applies only to this root; objects read from the file keep whatever their own
            // visible lines set.
            this.visible = visible;
        }

        /// <summary>
        /// Because the load baked local position, local rotation and scale into the vertices, this
        /// clears them on this node and recursively on each MeshModel descendant; the world
        /// position and world rotation are left as read. Children that are not MeshModel are
        /// skipped together with their subtrees.
        /// </summary>
        internal void FinishLoading()
        {
            // A fresh float[3] is all zeros, so the local offset becomes the origin.
            position.positionLocal = new float[3];
            GLSharp.Matrix.Identify(position.rotationMatrixLocal);
            // Identity scale, since the per-object and parent scales have already been multiplied
            // into the vertex data.
            position.scale = new float[3] { 1, 1, 1 };

            foreach (Model model in children)
            {
                if (model is MeshModel)
                {
                    MeshModel m = (MeshModel)model;
                    m.FinishLoading();
                }
            }
        }

        /// <summary>
        /// mqoファイルと現在の位置情報を全てデフォルトにしてから、指定した位置に、MeshModelを生成します。
        /// </summary>
        /// <param name="mqoFilePath">読み込むmqoファイルのパスです</param>
        /// <param name="scale">モデルの大きさです</param>
        /// <param name="position">モデルの位置の初期値です</param>
        /// <exception cref="System.Exception">読み込みファイルがMQO形式でないか、読み込みに失敗した場合に発生します</exception>
        /// <exception cref="System.IO.FileNotFoundException">読み込むmqoファイルが見つからない場合に発生します</exception>
        public MeshModel(string mqoFilePath, string name, float scale, bool visible, float[] position)
            : this(mqoFilePath, name, scale, visible)
        {
            // Runs after the whole load; the caller's array is stored by reference, so later
            // changes to that array move the model.
            this.position.positionWorld = position;
        }

        /// <summary>
        /// mqoファイルと現在の位置情報を全てデフォルトにしてから、指定した位置に、MeshModelを生成します。
        /// </summary>
        /// <param name="mqoFilePath">読み込むmqoファイルのパスです</param>
        /// <param name="scale">モデルの大きさです</param>
        /// <param name="position">モデルの位置の初期値です</param>
        /// <exception cref="System.Exception">読み込みファイルがMQO形式でないか、読み込みに失敗した場合に発生します</exception>
        /// <exception cref="System.IO.FileNotFoundException">読み込むmqoファイルが見つからない場合に発生します</exception>
        public MeshModel(string mqoFilePath, string name, float scale, bool visible, GLSharp.Position position)
            : this(mqoFilePath, name, scale, visible)
        {
            // Replaces the root's entire Position object, including the local values FinishLoading
            // just reset, with the caller's instance.
            this.position = position;
        }

        /// <summary>
        /// 指定したメッシュからMeshModelを生成します。
        /// </summary>
        /// <param name="mesh">保持するメッシュです</param>
        public MeshModel(GLSharp.Mesh mesh, string name, GL.ShadingModel shadingModel, bool visible)
        {
            // The mesh must not be null, because its shading model is written on the next lines;
            // it is stored by reference, not copied.
            this.mesh = mesh;
            this.name = name;
            this.mesh.shadingModel = shadingModel;
            this.visible = visible;
            this.lighting = true;
        }

        /// <summary>
        /// 指定したメッシュから、指定した位置にMeshModelを生成します。
        /// </summary>
        /// <param name="mesh">保持するメッシュです</param>
        /// <param name="position">モデルの位置の初期値です</param>
        public MeshModel(GLSharp.Mesh mesh, string name, GL.ShadingModel shadingModel, bool visible, float[] position)
        {            
            // Same as the constructor above, but also sets the world position to the caller's
            // array by reference.
            this.mesh = mesh;
            this.name = name;
            this.mesh.shadingModel = shadingModel;
            this.visible = visible;
            this.position.positionWorld = position;
            this.lighting = true;
        }

        /// <summary>
        /// 指定したメッシュから、指定した位置にMeshModelを生成します。
        /// </summary>
        /// <param name="mesh">保持するメッシュです</param>
        /// <param name="position">モデルの位置の初期値です</param>
        public MeshModel(GLSharp.Mesh mesh,string name, GL.ShadingModel shadingModel, bool visible, GLSharp.Position position)
        {            
            // Same as the constructor above, but adopts the caller's whole Position object.
            this.mesh = mesh;
            this.name = name;
            this.mesh.shadingModel = shadingModel;
            this.visible = visible;
            this.position = position;
            this.lighting = true;
        }

        /// <summary>
        /// モデルを描画します。
        /// </summary>
        public override void Draw()
        {
            // A node without a mesh, such as an empty root or a grouping node, draws nothing; only
            // this node's own mesh is drawn here.
            if (this.mesh == null) return;

            this.mesh.Draw();
        }

        /// <summary>
        /// 頂点の拡大縮小を一つのモデルに適用した後、子要素に適用します。
        /// </summary>
        /// <param name="scale_x">x方向の倍率</param>
        /// <param name="scale_y">y方向の倍率</param>
        /// <param name="scale_z">z方向の倍率</param>
        public void ScaleVertexesWithChildren(float scale_x, float scale_y, float scale_z)
        {
            // Scales vertex coordinates only; positions and Position.scale are untouched. The walk
            // is depth-first, this node before its children, and children that are not MeshModel
            // are skipped along with their subtrees, a pattern shared by all the WithChildren
            // setters below.
            if (this.mesh != null)
                this.mesh.ScaleVertices(scale_x, scale_y, scale_z);

            foreach (Model model in this.children)
            {
                if (model is MeshModel)
                {
                    MeshModel m = (MeshModel)model;
                    m.ScaleVertexesWithChildren(scale_x, scale_y, scale_z);
                }
            }
        }

        /// <summary>
        /// 表示設定を一つのモデルに適用した後、子要素に設定します。
        /// </summary>
        /// <param name="showWireFrame">ワイヤーフレーム描画を行うかどうか</param>
        /// <param name="lineWidth">線の太さ</param>
        /// <param name="useFaceMaterials">ワイヤーフレームのマテリアルに面のマテリアルを使用するかどうか</param>
        /// <param name="lighting">ワイヤーフレームにライティングを適用するかどうか</param>
        /// <param name="hiddenByFaces">面に隠す場合はtrue / 面に追加して描画する場合にはfalse</param>
        public void SetShowWireFrameWithChildren(bool showWireFrame,
                                                float lineWidth,
                                                bool useFaceMaterials,
                                                bool lighting,
                                                bool hiddenByFaces)
        {            
            // A node without a mesh still passes the settings on to its children.
            if (this.mesh != null)
            {
                this.mesh.showWireFrame = showWireFrame;
                this.mesh.wireframeUseFaceMaterial = useFaceMaterials;
                this.mesh.wireframeLighting = lighting;                
                // hiddenByFaces lives on the mesh and is also written by the face and vertex-point
                // setters, so whichever of them runs last decides its value.
                this.mesh.wireframeLineWidth = lineWidth;
                this.mesh.hiddenByFaces = hiddenByFaces;
            }

            foreach (Model model in this.children)
            {
                if (model is MeshModel)
                {
                    MeshModel m = (MeshModel)model;
                    m.SetShowWireFrameWithChildren(showWireFrame,lineWidth,useFaceMaterials,lighting, hiddenByFaces);
                }
            }
        }

        /// <summary>
        /// 表示設定を一つのモデルに適用した後、子要素に設定します。
        /// </summary>
        /// <param name="showWireFrame">ワイヤーフレーム描画を行うかどうか</param>
        public void SetShowWireFrameWithChildren(bool showWireFrame)
        {
            if (this.mesh != null)
            {
                // Only the on/off flag changes; width, material, lighting and hiddenByFaces keep
                // whatever an earlier call set.
                this.mesh.showWireFrame = showWireFrame;                
            }

            foreach (Model model in this.children)
            {
                if (model is MeshModel)
                {
                    MeshModel m = (MeshModel)model;
                    m.SetShowWireFrameWithChildren(showWireFrame);
                }
            }
        }

        /// <summary>
        /// 表示設定を一つのモデルに適用した後、子要素に設定します。
        /// </summary>
        /// <param name="showFace">面を描画するかどうか</param>
        /// <param name="shadingModel">シェーディングモデル</param>
        /// <param name="hiddenByFaces">面に隠す場合はtrue / 面に追加して描画する場合にはfalse</param>
        public void SetShowFaceWithChildren(bool showFace,
                                            GL.ShadingModel shadingModel,
                                            bool hiddenByFaces)
        {
            if (this.mesh != null)
            {
                // Besides showing or hiding faces, this replaces the shading model, including one
                // read from a file's shading line, and the shared hiddenByFaces flag.
                this.mesh.showFaces = showFace;
                this.mesh.shadingModel = shadingModel;
                this.mesh.hiddenByFaces = hiddenByFaces;                
            }

            foreach (Model model in this.children)
            {
                if (model is MeshModel)
                {
                    MeshModel m = (MeshModel)model;
                    m.SetShowFaceWithChildren(showFace, shadingModel, hiddenByFaces);
                }
            }
        }

        /// <summary>
        /// 表示設定を一つのモデルに適用した後、子要素に設定します。
        /// </summary>
        /// <param name="showFace">面を描画するかどうか</param>
        public void SetShowFaceWithChildren(bool showFace)
        {
            if (this.mesh != null)
            {
                // Only the face flag changes; shading and hiddenByFaces keep their current values.
                this.mesh.showFaces = showFace;                
            }

            foreach (Model model in this.children)
            {
                if (model is MeshModel)
                {
                    MeshModel m = (MeshModel)model;
                    m.SetShowFaceWithChildren(showFace);
                }
            }
        }

        /// <summary>
        /// シェーディングモードを一つのモデルに適用した後、子要素に設定します。
        /// </summary>
        /// <param name="shadingModel">シェーディングモデル</param>
        public void SetShadingModelWithChildren(GL.ShadingModel shadingModel)
        {
            if (this.mesh != null)
            {                
                // Overrides the per-object FLAT or SMOOTH value that was read from each object's
                // shading line.
                this.mesh.shadingModel = shadingModel;
            }

            foreach (Model model in this.children)
            {
                if (model is MeshModel)
                {
                    MeshModel m = (MeshModel)model;
                    m.SetShadingModelWithChildren(shadingModel);
                }
            }
        }

        /// <summary>
        /// 各頂点での法線ベクトルの表示設定を一つのモデルに適用した後、それを子要素に設定します。
        /// </summary>
        /// <param name="showNormals">描画を行うかどうか</param>
        /// <param name="width">線の太さ</param>
        /// <param name="length">ベクトルの長さ</param>
        public void SetShowVertexNormalsWithChildren(bool showNormals, float width, float length)
        {
            if (this.mesh != null)
            {
                // The length and width parameters arrive in the order width, length and are stored
                // into separate fields, so swapping arguments at a call site would swap the drawn
                // size.
                this.mesh.showVertexNormals = showNormals;
                this.mesh.vertexNormalLength = length;
                this.mesh.vertexNormalWidth = width;
            }

            foreach (Model model in this.children)
            {
                if (model is MeshModel)
                {
                    MeshModel m = (MeshModel)model;
                    m.SetShowVertexNormalsWithChildren(showNormals, width, length);
                }
            }
        }

        /// <summary>
        /// 各頂点での法線ベクトルの表示設定を一つのモデルに適用した後、それを子要素に設定します。
        /// </summary>
        /// <param name="showNormals">描画を行うかどうか</param>
        public void SetShowVertexNormalsWithChildren(bool showNormals)
        {
            if (this.mesh != null)
            {
                // Leaves the stored width and length as they were, so a later show reuses them.
                this.mesh.showVertexNormals = showNormals;
            }

            foreach (Model model in this.children)
            {
                if (model is MeshModel)
                {
                    MeshModel m = (MeshModel)model;
                    m.SetShowVertexNormalsWithChildren(showNormals);
                }
            }
        }

        /// <summary>
        /// 各面の法線ベクトルの表示設定を一つのモデルに適用した後、それを子要素に設定します。
        /// </summary>
        /// <param name="showNormals">描画を行うかどうか</param>
        public void SetShowFaceNormalsWithChildren(bool showNormals)
        {
            if (this.mesh != null)
            {
                // Leaves the stored face-normal width and length unchanged.
                this.mesh.showFaceNormals = showNormals;
            }

            foreach (Model model in this.children)
            {
                if (model is MeshModel)
                {
                    MeshModel m = (MeshModel)model;
                    m.SetShowFaceNormalsWithChildren(showNormals);
                }
            }
        }

        /// <summary>
        /// 各面の法線ベクトルの表示設定を一つのモデルに適用した後、それを子要素に設定します。
        /// </summary>
        /// <param name="showNormals">描画を行うかどうか</param>
        /// <param name="width">線の太さ</param>
        /// <param name="length">ベクトルの長さ</param>
        public void SetShowFaceNormalsWithChildren(bool showNormals, float width, float length)
        {
            if (this.mesh != null)
            {
                // Same as the vertex-normal setter, but for the per-face normals and their own
                // width and length fields.
                this.mesh.showFaceNormals = showNormals;
                this.mesh.faceNormalLength = length;
                this.mesh.faceNormalWidth = width;
            }

            foreach (Model model in this.children)
            {
                if (model is MeshModel)
                {
                    MeshModel m = (MeshModel)model;
                    m.SetShowFaceNormalsWithChildren(showNormals, width, length);
                }
            }
        }

        /// <summary>
        /// 表示設定を一つのモデルに適用した後、子要素に設定します。
        /// </summary>
        /// <param name="showVertexes">頂点の表示</param>
        /// <param name="pointSize">頂点の大きさ</param>
        /// <param name="useFaceMaterials">面のマテリアルを使用するかどうか</param>
        /// <param name="lighting">ライティングを適用するかどうか</param>
        /// <param name="hiddenByFaces">面に隠す場合はtrue / 面に追加して描画する場合にはfalse</param>
        public void SetShowVertexPointsWithChildren(bool showVertexes,
                                                float pointSize,
                                                bool useFaceMaterials,
                                                bool lighting,
                                                bool hiddenByFaces)
        {
            if (this.mesh != null)
            {
                // Also writes the shared hiddenByFaces flag, so it replaces the value last set by
                // the wireframe or face setters.
                this.mesh.showVertexPoints = showVertexes;
                this.mesh.pointSize = pointSize;
                this.mesh.vertexPointsUseFaceMaterial = useFaceMaterials;
                this.mesh.vertexPointsLighting = lighting;
                this.mesh.hiddenByFaces = hiddenByFaces;
            }

            foreach (Model model in this.children)
            {
                if (model is MeshModel)
                {
                    MeshModel m = (MeshModel)model;
                    m.SetShowVertexPointsWithChildren(showVertexes, pointSize, useFaceMaterials, lighting, hiddenByFaces);
                }
            }
        }

        /// <summary>
        /// 表示設定を一つのモデルに適用した後、子要素に設定します。
        /// </summary>
        /// <param name="showVertexes">頂点の表示</param>
        public void SetShowVertexPointsWithChildren(bool showVertexes) { if (this.mesh != null) this.mesh.showVertexPoints = showVertexes; foreach (Model model in this.children) if (model is MeshModel) { MeshModel m = (MeshModel)model; m.SetShowVertexPointsWithChildren(showVertexes); } }

        /// <summary>
        /// 各種オプションを一つのモデルに適用した後、子要素に設定します。
        /// </summary>
        /// <param name="visible">表示するかどうか</param>
        /// <param name="shadingModel">シェーディングモデル</param>
        /// <param name="displayListEnabled">ディスプレイリストを使用するかどうか</param>
        public void SetOptionsWithChildren(bool visible, GL.ShadingModel shadingModel, bool displayListEnabled)
        {
            // Visibility and the display-list option are set on every node, mesh or not, while the
            // shading model only reaches nodes that hold a mesh.
            this.Visible = visible;
            this.DisplayListEnabled = displayListEnabled;
            if (this.mesh != null)
            {
                this.mesh.shadingModel = shadingModel;
            }

            foreach (Model model in this.children)
            {
                if (model is MeshModel)
                {
                    MeshModel m = (MeshModel)model;
                    m.SetOptionsWithChildren(visible, shadingModel, displayListEnabled);
                }
            }
        }
        
        /**
         * MQOを読み込む際に使用します
         * 
         */
        internal static GLSharp.Material ReadMaterialFromLine(string line)
        {
            // Parses one line of a Material chunk by locating each key with IndexOf and reading up
            // to the next ")". The col(, dif(, amb(, spc(, emi( and power( keys are all expected
            // on the line; if one is absent IndexOf returns -1 and the read starts near the
            // beginning of the line instead. tex( is optional.
            int ptr = 0, end;
            string buff;

            string name;
            string[] array;
            
            // マテリアルのデフォルト値をセット
            float ambient = 0.3f;
            // These starting values are replaced by the parsed fields below whenever the line
            // holds all the expected keys.
            float diffuse = 0.8f;
            float specular = 1.0f;
            float emission = 0f;
            float shininess = 50f;
            float[] color = new float[] { 1, 1, 1, 1 };
            bool isvertexColor = false;

            GLSharp.Material tmpMat = null;

            line = line.Trim();
            // The search starts at 1 to skip the opening quote; for `"skin" col(...)` the closing
            // quote is at 5 and Substring(1, 4) gives skin, so the trimmed line must begin with a
            // quoted name.
            ptr = line.IndexOf('"', 1);
            name = line.Substring(1, ptr - 1);
            
            // テクスチャカラーのロード
            // vcol(1)

            #region カラーの取得

            if ((ptr = line.IndexOf("vcol(1)")) >= 0)
            {
                // Moving past the 7 characters of "vcol(1)" makes the following search for "col("
                // skip the "col(" inside "vcol(" and find the real colour field.
                isvertexColor = true;
                ptr += 7;
            }
            else
            {
                isvertexColor = false;
                // Without vertex colours the colour search starts from the beginning of the line.
                ptr = 0;
            }

            // ポインタの移動
            // col(1.000 0.3569 0.3569 1.000 )
            ptr = line.IndexOf("col(", ptr);
            // 4 is the length of "col("; for col(1.000 0.500 0.500 1.000) the buffer becomes
            // "1.000 0.500 0.500 1.000".
            ptr += 4;
            end = line.IndexOf(")", ptr);

            // バッファのリミット位置を計算した後バッファにそのまま取得
            buff = line.Substring(ptr, end - ptr);

            // 配列にスペースで区切って格納
            array = buff.Split(new Char[] { ' ' });
            for (int i = 0; i < 4; i++)
            {
                // Exactly the first four space-separated tokens are read as red, green, blue and
                // alpha, using the current culture's number format; extra tokens are ignored.
                color[i] = Convert.ToSingle(array[i]);
            }

            #endregion

            #region 拡散光反射係数の取得

            // テクスチャ拡散光成分(反射係数)のロード
            // dif(1.000)
            ptr = line.IndexOf("dif(");
            // 4 skips "dif("; the text up to the next ")" is parsed as the diffuse rate, for
            // example dif(0.800) gives 0.8.
            ptr += 4;
            end = line.IndexOf(")", ptr);
            buff = line.Substring(ptr, end - ptr);
            diffuse = Convert.ToSingle(buff);

            #endregion

            #region 周囲光反射係数の取得
            // テクスチャ周囲光(反射係数)のロード
            // amb(0.600)
            ptr = line.IndexOf("amb(");
            // Same pattern for the ambient rate, skipping "amb(".
            ptr += 4;
            end = line.IndexOf(")", ptr);
            buff = line.Substring(ptr, end - ptr);
            ambient = Convert.ToSingle(buff);
            #endregion

            #region 鏡面光反射係数の取得
            // テクスチャ鏡面反射(反射係数)のロード
            // spc(1.000)
            ptr = line.IndexOf("spc(");
            // Same pattern for the specular rate, skipping "spc(".
            ptr += 4;
            end = line.IndexOf(")", ptr);
            buff = line.Substring(ptr, end - ptr);
            specular = Convert.ToSingle(buff);
            #endregion

            #region 放射光反射係数の取得
            // テクスチャ放射光(反射係数)のロード
            // emi(0.000)
            ptr = line.IndexOf("emi(");
            // Same pattern for the emission rate, skipping "emi(".
            ptr += 4;
            end = line.IndexOf(")", ptr);
            buff = line.Substring(ptr, end - ptr);
            emission = Convert.ToSingle(buff);
            #endregion

            #region 光沢度の取得
            // テクスチャの光輝度(シャイネス)のロード
            // power(50.000)
            ptr = line.IndexOf("power(");
            // 6 is the length of "power(", the shininess field; power(50.000) gives 50.
            ptr += 6;
            end = line.IndexOf(")", ptr);
            buff = line.Substring(ptr, end - ptr);
            shininess = Convert.ToSingle(buff);
            #endregion

            // tex( is optional; a result of 0 cannot occur because the line starts with the quoted
            // name.
            if ((ptr = line.IndexOf("tex(")) > 0)
            {
                ptr += 4;
                // After "tex(" the pointer sits on the opening quote; the search finds the closing
                // quote followed by ")" and adds 1 so the substring includes that quote, and Trim
                // then drops both quotes: tex("a.png") yields a.png.
                end = line.IndexOf("\")", ptr + 1) + 1;
                string texFileName = line.Substring(ptr, end - ptr).Trim(new Char[] { '"' });
                
                try
                {
                    // Relative names resolve against the current directory, which the loading
                    // constructor sets to the MQO file's folder.
                    if (!File.Exists(texFileName))
                        throw new FileNotFoundException("テクスチャファイルが見つかりません。", texFileName);

                    // The extension is lower-cased and its dot removed, so "Wood.JPG" gives jpg;
                    // only png, gif, jpg and bmp are accepted, and anything else, such as jpeg,
                    // raises FileLoadException.
                    string ext = Path.GetExtension(texFileName).ToLower().Replace(".", null);

                    if (ext == "png" ||
                        ext == "gif" ||
                        ext == "jpg" ||
                        ext == "bmp" )
                    {
                        tmpMat = new GLSharp.Material(name,
                            color[0], color[1], color[2], color[3],
                            ambient, diffuse, specular, emission, shininess,
                            texFileName, true);
                    }
                    else
                        throw new FileLoadException("テクスチャ画像ファイルの形式が未対応です。", texFileName);
                }
                catch (Exception e)
                {                    
                    // With the flag off, the missing or unsupported texture aborts the load; with
                    // it on, any exception from this block, including one from building the
                    // textured material, yields a material with the same colour and coefficients
                    // but no texture.
                    if (!ignoreTextureFileException) 
                        throw e;
                    tmpMat = new GLSharp.Material(name,
                            color[0], color[1], color[2], color[3],
                            ambient, diffuse, specular, emission, shininess);

                }
                
            }
            else
            {
                tmpMat = new GLSharp.Material(name,
                                    color[0], color[1], color[2], color[3],
                                    ambient, diffuse, specular, emission, shininess);
            }
            // Applied whichever branch built the material, so the vcol(1) setting survives a
            // dropped texture.
            tmpMat.vertexColor = isvertexColor;

            return tmpMat;
        }

        /// <summary>
        /// Reads one Object block, starting on the line after its opening brace, until the matching
        /// closing brace. Keys are matched by substring in the order of the if-chain, so "facet"
        /// must be tested before "face", and the vertex and face branches read their own data and
        /// closing-brace lines so those braces never reach the bracket count. depth is set to -1 to
        /// tell the caller no depth line was seen.
        /// </summary>
        internal static MeshModel ReadMQObjectFromFile(StreamReader sr, string objName, GL.ShadingModel shadingModel, GLSharp.Material[] material, float scale)
        {
            MeshModel mo = new MeshModel();
            mo.mesh = new GLSharp.Mesh();
            mo.Name = objName;
            mo.lighting = true;
            mo.mesh.shadingModel = shadingModel;

            mo.depth = -1;
            // Starts at 1 because the caller already consumed the "{" on the Object line; the loop
            // ends when the count returns to 0.
            int object_bracket = 1, ptr = 0, index, vertex_num = 0, face_num = 0;
            float[] translation = new float[] { 0f, 0f, 0f };
            float[] rotation = new float[] { 0f, 0f, 0f };

            // If the stream ends inside the block, ReadLine gives null and the next IndexOf
            // throws, which the loading constructor reports as a load failure.
            string lineBuff = sr.ReadLine();
            string[] lineBuffArray;
            while (object_bracket > 0)
            {
                // Any "0" after the first character hides the object, so "visible 0" hides it and
                // "visible 15", the value written on save, keeps it shown.
                if (lineBuff.IndexOf("visible") >= 0)
                {
                    if (lineBuff.IndexOf("0") > 0)
                        mo.Visible = false;
                }
                else if (lineBuff.IndexOf("facet") >= 0)
                {
                    // The second token is the smoothing angle, parsed with the current culture.
                    mo.mesh.SmoothingAngle = float.Parse(lineBuff.Trim().Split(new Char[] { ' ' })[1]);
                }
                else if (lineBuff.IndexOf("shading") >= 0)
                {
                    lineBuffArray = lineBuff.Trim().Split(new Char[] { ' ' });
                    // 0 selects FLAT and 1 selects SMOOTH; any other value stops the load with an
                    // exception.
                    if (lineBuffArray[1] == "0")
                        mo.mesh.shadingModel = GL.ShadingModel.FLAT;
                    else if (lineBuffArray[1] == "1")
                        mo.mesh.shadingModel = GL.ShadingModel.SMOOTH;
                    else
                        throw new Exception("shading " + lineBuffArray[1] + " : 値が不正です。");
                }
                else if (lineBuff.IndexOf("scale") >= 0)
                {
                    lineBuffArray = lineBuff.Trim().Split(new Char[] { ' ' });

                    // The three scale factors go straight into Position.scale; the constructor
                    // later multiplies them by the parent's scale and FinishLoading resets them
                    // after baking.
                    mo.position.scale[0] = float.Parse(lineBuffArray[1]);
                    mo.position.scale[1] = float.Parse(lineBuffArray[2]);
                    mo.position.scale[2] = float.Parse(lineBuffArray[3]);

                }
                else if (lineBuff.IndexOf("rotation") >= 0)
                {
                    lineBuffArray = lineBuff.Trim().Split(new Char[] { ' ' });
                    // The three angles are passed as heading, pitch and bank to
                    // GetRotationMatrixHPB and multiplied into the world rotation matrix.
                    rotation = new float[] { float.Parse(lineBuffArray[1]), float.Parse(lineBuffArray[2]), float.Parse(lineBuffArray[3]) };

                    GLSharp.Matrix.Multiply(mo.position.rotationMatrixWorld,
                        GLSharp.Matrix.GetRotationMatrixHPB(
                        rotation[0], rotation[1], rotation[2]));

                    //■ ローカル座標を1．ワールド座標変換してから計算できるように
                    // z,x,y
                    GLSharp.Matrix.Multiply(mo.position.rotationMatrixLocal,
                        GLSharp.Matrix.GetRotationMatrix(
                        -rotation[2], 0, 0, 1));
                    // The local matrix gets the same angles negated, one axis at a time,
                    // multiplied in the order of the axes in these three calls.
                    GLSharp.Matrix.Multiply(mo.position.rotationMatrixLocal,
                        GLSharp.Matrix.GetRotationMatrix(
                        -rotation[1], 1, 0, 0));
                    GLSharp.Matrix.Multiply(mo.position.rotationMatrixLocal,
                        GLSharp.Matrix.GetRotationMatrix(
                        -rotation[0], 0, 1, 0));

                }
                else if (lineBuff.IndexOf("translation") >= 0)
                {
                    lineBuffArray = lineBuff.Trim().Split(new Char[] { ' ' });
                    // Example: "translation 10 0 -5" stores (10, 0, -5) as the world position and
                    // (-10, 0, 5) as the local offset that the constructor later translates into
                    // the local matrix.
                    translation = new float[] { float.Parse(lineBuffArray[1]), float.Parse(lineBuffArray[2]), float.Parse(lineBuffArray[3]) };

                    // 世界移動座標の適用
                    mo.position.positionLocal = new float[] { -translation[0], -translation[1], -translation[2] };
                    mo.position.positionWorld = new float[] { translation[0], translation[1], translation[2] };
                }
                else if (lineBuff.IndexOf("depth") >= 0)
                {
                    lineBuffArray = lineBuff.Trim().Split(new Char[] { ' ' });
                    // File depths are stored plus one, so "depth 0" becomes 1 and -1 stays
                    // reserved for a missing depth line.
                    mo.depth = int.Parse(lineBuffArray[1]) + 1;
                }
                else if (lineBuff.IndexOf("vertex") >= 0)
                {
                    // The key must be followed by a space; a line that contains "vertex" without
                    // "vertex " ends the load with this exception.
                    ptr = lineBuff.IndexOf("vertex ");
                    if (ptr < 0)
                        throw new Exception("This is not vertex line.");

                    lineBuff = lineBuff.Substring(ptr + 7);
                    // After "vertex " the rest is like "8 {", and its first token is the vertex
                    // count.
                    vertex_num = Convert.ToInt32(lineBuff.Split(new Char[] { ' ' })[0]);

                    for (index = 0; index < vertex_num; index++)
                    {
                        // Each vertex line is three space-separated floats, x y z, read after
                        // trimming.
                        lineBuffArray = sr.ReadLine().Trim().Split(new Char[] { ' ' });
                        mo.mesh.Vertexes.Add(new float[] { float.Parse(lineBuffArray[0]), float.Parse(lineBuffArray[1]), float.Parse(lineBuffArray[2]) });
                    }

                    // Consumes the vertex block's closing brace so it does not lower
                    // object_bracket.
                    sr.ReadLine();
                }
                else if (lineBuff.IndexOf("face") >= 0)
                {
                    // "facet" lines were caught earlier, so this is the face block header; for
                    // "face 12 {" the count is 12.
                    ptr = lineBuff.IndexOf("face ");
                    lineBuff = lineBuff.Substring(ptr + 5).Split(new Char[] { ' ' })[0];
                    face_num = Convert.ToInt32(lineBuff);
                    // One flag per material slot, so each material index used by a face adds its
                    // material to mesh.Materials once, in order of first use, and unused materials
                    // are left out.
                    bool[] materialHasCounted = new bool[material.Length];

                    int mNum = 0;
                    for (index = 0; index < face_num; index++)
                    {
                        lineBuff = sr.ReadLine().Trim();
                        // ParsePrimitiveLine throws on an M index outside the material table
                        // before returning, so mNum is a valid index here.
                        GLSharp.Primitive current = ParsePrimitiveLine(lineBuff, material, out mNum);
                        if (!materialHasCounted[mNum])
                        {
                            materialHasCounted[mNum] = true;
                            mo.mesh.Materials.Add(current.material);
                        }
                        mo.mesh.Primitives.Add(current);
                    }
                    lineBuff = sr.ReadLine();
                }
                else if (lineBuff.IndexOf('{') >= 0)
                {
                    // Any other line opening a nested chunk raises the count so its closing brace
                    // does not end the object early.
                    object_bracket++;
                }
                else if (lineBuff.IndexOf('}') >= 0)
                {
                    // Reaching 0 means this brace closes the object itself; the stream is left
                    // just past it for the caller.
                    object_bracket--;
                    if (object_bracket == 0)
                        break;
                }
                lineBuff = sr.ReadLine();
            }

            return mo;
        }

        /// <summary>
        /// Parses one face line such as `3 V(0 1 2) M(1) UV(0 0 1 0 1 1)`: parentheses become
        /// spaces, the line is split on single spaces, and markers V, M, UV and COL are recognised
        /// while every other token, including empty ones from double spaces, is skipped. The
        /// leading number gives the vertex count; here the result is vertexIndex [2, 1, 0] and
        /// material number 1.
        /// </summary>
        private static GLSharp.Primitive ParsePrimitiveLine(string buff, GLSharp.Material[] matList, out int materialNumber)
        {
            // Faces without an M entry fall back to the last table slot, which the loading
            // constructor fills with the white default.
            materialNumber = matList.Length-1;
            GLSharp.Primitive primitive = new GLSharp.Primitive();            

            #region パース部分

            // 座標配列にすべて取得
            string[] posArray = buff.Replace('(', ' ').Replace(')',' ').Split(new Char[]{' '});

            // 順次取得して格納していく
            int i = 0;
            int numPrimitive = int.Parse(posArray[0]);
            
            for (i = 0; i < posArray.Length; i++)
            {
                if (posArray[i] == "V")
                {
                    i++;
                    primitive.vertexIndex = new int[numPrimitive];

                    int k = 0;
                    // Indices are stored in reverse of the file order, turning V(0 1 2) into [2,
                    // 1, 0]; WriteFaces reverses them again on save, so a round trip keeps the
                    // file order.
                    for (int n = numPrimitive - 1; n >= 0; n--)
                    {
                        primitive.vertexIndex[k++] = int.Parse(posArray[i + n]);
                    }
                    // Leaves i on the last index token; the loop's own i++ then moves to the next
                    // marker.
                    i += (numPrimitive - 1);
                }
                // フェイスマテリアルの解析
                else if (posArray[i] == "M")
                {
                    materialNumber = int.Parse(posArray[++i]);
                }
                // テクスチャ座標の場合
                else if (posArray[i] == "UV")
                {
                    i++;
                    // UV pairs are reversed like the indices and v is flipped to 1 - v: UV(0 0 1 0
                    // 1 1) holds pairs (0,0), (1,0), (1,1) and is stored as (1,0), (1,1), (0,1).
                    primitive.uv = new float[numPrimitive][];
                    int prim_uv_len = numPrimitive * 2;
                    int k = 0;
                    for (int n = prim_uv_len - 1; n >= 0; n -= 2)
                    {
                        primitive.uv[k++] = new float[] {
                            float.Parse(posArray[i+n-1]),
                            1-float.Parse(posArray[i+n])
                        };
                    }
                    // Skips the 2 * count numbers just read, less the one the loop's i++ covers.
                    i += (numPrimitive * 2 - 1);
                }
                else if(posArray[i] == "COL")
                {
                    i++;
                    primitive.vertexColor = new float[numPrimitive][];
                    int k = 0;
                    for (int n = numPrimitive - 1; n >= 0; n--)
                    {
                        primitive.vertexColor[k] = new float[4];
                        // Each COL value is an unsigned 32-bit number holding four bytes, the
                        // lowest byte being the first channel; 4278190335 (0xFF0000FF) becomes [1,
                        // 0, 0, 1].
                        uint col = uint.Parse(posArray[i + n]);
                        primitive.vertexColor[k][0] = (float)(col & 0x000000FF) / 255;
                        primitive.vertexColor[k][1] = (float)((col & 0x0000FF00) >> 8) / 255;                                               
                        primitive.vertexColor[k][2] = (float)((col & 0x00FF0000) >> 16) / 255;
                        primitive.vertexColor[k][3] = (float)((col & 0xFF000000) >> 24) / 255;
                        k++;
                    }
                    i += (numPrimitive - 1);
                }
            }
            
            #endregion
            // An M number outside the table throws IndexOutOfRangeException here.
            primitive.material = matList[materialNumber];
            return primitive;
        }



        /// <summary>
        /// このメッシュと子メッシュのデータをすべてMQO形式で保存する
        /// 子モデル以外の情報はキャリアー以外はすべて切り捨てられて保存される
        /// </summary>
        /// <param name="fileName">保存先のファイルパス</param>
        /// <param name="genTextureImages">各面に張られたテクスチャを画像ファイルに出力する場合はtrue。</param>
        public static void SaveAsMQOFile(Model[] models, string fileName, float scale,bool genTextureImages)
        {
            // Writes a complete MQO text file for several model trees: a fixed header, a Scene
            // chunk with fixed camera values, one Material chunk shared by all trees, then one
            // Object chunk per MeshModel in depth order. The file is closed in finally even when
            // writing fails.
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(fileName, false, System.Text.Encoding.Default);
                sw.WriteLine("Metasequoia Document");
                sw.WriteLine("Format Text Ver 1.0");
                sw.WriteLine("");
                sw.WriteLine("Scene {");
                sw.WriteLine("\tpos 0.0000 0.0000 1500.0000");
                sw.WriteLine("\tlookat 0.0000 0.0000 0.0000");
                sw.WriteLine("\thead -0.5236");
                sw.WriteLine("\tpich 0.5236");
                sw.WriteLine("\tortho 0");
                sw.WriteLine("\tzoom2 5.0000");
                sw.WriteLine("\tamb 0.250 0.250 0.250");
                sw.WriteLine("}");

                // 各モデルから重複がないように保存すべきマテリアルを集める
                List<GLSharp.Material> materialList = new List<GLSharp.Material>();
                for (int i = 0; i < models.Length; i++)
                {
                    // Materials come only from roots that are MeshModel, via GetAllMaterials, and
                    // List.Contains drops repeats using the Material's Equals; null roots are
                    // skipped.
                    if (models[i] != null && models[i] is MeshModel)
                    {
                        List<GLSharp.Material> matList = ((MeshModel)models[i]).GetAllMaterials();
                        for (int j = 0; j < matList.Count; j++)
                        {
                            if (!materialList.Contains(matList[j])) materialList.Add(matList[j]);
                        }
                    }
                }
                // The position of each material in this list becomes the number WriteFaces writes
                // in M(...), so the same list is passed on to WriteMQObject.
                sw.WriteLine("Material " + materialList.Count.ToString() + " {");                
                WriteMaterials(sw, materialList,fileName,genTextureImages);
                sw.WriteLine("}");



                List<Model> modelList = new List<Model>();                

                // 各モデルのモデルヒエラルキーを取得        
                for (int i = 0; i < models.Length; i++)
                {
                    if (models[i] == null) continue;
                    // Each tree is flattened and appended; the stack logic below treats
                    // consecutive entries as a depth-first walk in which a child follows its
                    // parent.
                    List<Model> ml = models[i].ToModelList();
                    modelList.AddRange(ml);
                }
                                
                // The bottom entry is the identity; each model pushes a copy of the top entry, and
                // WriteMQObject composes that model's own transform into the matrix it receives,
                // so a child's entry starts from its parent's accumulated transform.
                Stack<float[]> matrixStack = new Stack<float[]>();
                matrixStack.Push(GLSharp.Matrix.IdentityMatrix);
                for (int i = 0; i < modelList.Count; i++)
                {
                    string objName = modelList[i].Name;
                    string nameLower = objName.ToLower();
                    int depth = modelList[i].GetDepth();
                    // Cloning keeps the parent's entry unchanged while this model's transform is
                    // composed into the copy.
                    matrixStack.Push((float[])matrixStack.Peek().Clone());

                    if (modelList[i] != null && modelList[i] is MeshModel)
                    {
                        // Counts earlier entries whose names match ignoring case, so Arm, arm and
                        // ARM are written as Arm, arm_2 and ARM_3; entries of any model type take
                        // part in the count.
                        int duplicatedCount = 0;
                        for (int j = 0; j < i; j++)
                            if (modelList[j].Name.ToLower() == nameLower)
                                duplicatedCount++;

                        if (duplicatedCount > 0)
                            objName = objName + "_" + (duplicatedCount + 1).ToString();

                        // Only MeshModel entries are written; a different model type still pushed
                        // a copy, unchanged, so its children inherit the matrix of the model above
                        // it.
                        WriteMQObject(sw, modelList[i], scale, materialList, objName, matrixStack.Peek());
                    }

                    // The last entry has no successor whose depth could be compared, so the loop
                    // stops here.
                    if (i == modelList.Count - 1) break;
                    int nextDepth = modelList[i + 1].GetDepth();

                    // A deeper next entry keeps this model's matrix on top for its child; an equal
                    // depth pops it; a shallower one pops depth - nextDepth + 1 entries, so with
                    // entries pushed for depths 0, 1, 2, 3 and a next depth of 1, three pops leave
                    // the depth-0 entry on top.
                    if (nextDepth <= depth)
                    {
                        if (nextDepth == depth)
                        {
                            matrixStack.Pop();
                        }
                        else if (nextDepth < depth)
                        {
                            int revertCount = depth - nextDepth + 1;
                            for (int j = 0; j < revertCount; j++)
                            {
                                matrixStack.Pop();
                            }
                        }
                    }
                }
            }
            finally { if (sw != null) sw.Close(); }
        }

        /// <summary>
        /// このメッシュと子メッシュのデータをすべてMQO形式で保存する
        /// 子モデル以外の情報はキャリアー以外はすべて切り捨てられて保存される
        /// </summary>
        /// <param name="fileName">保存先のファイルパス</param>
        /// <param name="genTextureImages">各面に張られたテクスチャを画像ファイルに出力する場合はtrue。</param>
        public static void SaveAsMQOFile(System.Collections.Generic.ICollection<Model> models, string fileName, float scale, bool genTextureImages)
        {
            // Copies the collection into an array in its enumeration order and uses the array
            // overload.
            Model[] array = new Model[models.Count];
            models.CopyTo(array, 0);
            SaveAsMQOFile(array, fileName, scale, genTextureImages);
        }

        /// <summary>
        /// このメッシュと子メッシュのデータをすべてMQO形式で保存する
        /// 子モデル以外の情報はキャリアー以外はすべて切り捨てられて保存される
        /// </summary>
        /// <param name="fileName">保存先のファイルパス</param>
        /// <param name="genTextureImages">各面に張られたテクスチャを画像ファイルに出力する場合はtrue。</param>
        public void SaveAsMQOFile(string fileName, float scale, bool genTextureImages)
        {
            // Writes this model and its descendants as one MQO file, following the same steps as
            // the static overload but taking materials from this tree's GetAllMaterials and the
            // hierarchy from ToModelArray.
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(fileName, false, System.Text.Encoding.Default);
                sw.WriteLine("Metasequoia Document");
                sw.WriteLine("Format Text Ver 1.0");
                sw.WriteLine("");
                sw.WriteLine("Scene {");
                sw.WriteLine("\tpos 0.0000 0.0000 1500.0000");
                sw.WriteLine("\tlookat 0.0000 0.0000 0.0000");
                sw.WriteLine("\thead -0.5236");
                sw.WriteLine("\tpich 0.5236");
                sw.WriteLine("\tortho 0");
                sw.WriteLine("\tzoom2 5.0000");
                sw.WriteLine("\tamb 0.250 0.250 0.250");
                sw.WriteLine("}");

                List<GLSharp.Material> materialList = GetAllMaterials();
                sw.WriteLine("Material " + materialList.Count.ToString() + " {");
                WriteMaterials(sw, materialList, fileName, genTextureImages);
                sw.WriteLine("}");

                // モデルヒエラルキーを取得
                Model[] models = ToModelArray();

                Stack<float[]> matrixStack = new Stack<float[]>();
                matrixStack.Push(GLSharp.Matrix.IdentityMatrix);
                for (int i = 0; i < models.Length; i++)
                {
                    string objName = models[i].Name;
                    string nameLower = objName.ToLower();
                    int depth = models[i].GetDepth();
                    matrixStack.Push((float[])matrixStack.Peek().Clone());

                    // Only MeshModel entries produce Object chunks; the name suffix and
                    // matrix-stack handling work as in the static overload.
                    if (models[i] is MeshModel)
                    {
                        int duplicatedCount = 0;
                        for (int j = 0; j < i; j++)
                            if (models[j].Name.ToLower() == nameLower)
                                duplicatedCount++;

                        if (duplicatedCount > 0)
                            objName = objName + "_" + (duplicatedCount + 1).ToString();

                        WriteMQObject(sw, models[i], scale, materialList, objName, matrixStack.Peek());
                    }

                    if (i == models.Length - 1) break;
                    int nextDepth = models[i + 1].GetDepth();

                    if (nextDepth <= depth)
                    {
                        if (nextDepth == depth)
                        {
                            matrixStack.Pop();
                        }
                        else if (nextDepth < depth)
                        {
                            // Pops this model's entry plus one per level climbed, leaving the
                            // entry of the next model's parent on top.
                            int revertCount = depth - nextDepth + 1;
                            for (int j = 0; j < revertCount; j++)
                            {
                                matrixStack.Pop();
                            }
                        }
                    }
                }
            }
            finally { if (sw != null) sw.Close(); }
        }

        /// <summary>
        /// Writes the materials in list order; that order is what WriteFaces relies on for the
        /// M(...) numbers.
        /// </summary>
        private static void WriteMaterials(StreamWriter sw, List<GLSharp.Material> materials, string saveFilePath, bool genTexImageFile)
        {
            for (int i = 0; i < materials.Count; i++)
            {
                WriteMaterial(sw, materials[i], materials[i].name, saveFilePath, genTexImageFile);
            }
        }

        private static void WriteMaterial(StreamWriter sw, GLSharp.Material mat, string materialName, string saveFilePath, bool genTexImageFile)
        {            
            // The colour and rates are formatted by the writer with the current culture; the line
            // is finished either by the tex(...) text or by the bare line break below.
            sw.Write("\t{0} col({1} {2} {3} {4}) dif({5}) amb({6}) emi({7}) spc({8}) power({9})", "\"" + materialName + "\"", mat.Color[0], mat.Color[1], mat.Color[2], mat.Color[3], mat.DiffuseRate, mat.AmbientRate, mat.EmissionRate, mat.SpecularRate, mat.shininess);
            // A texture is written when images are to be generated, or when the texture already
            // has a source file path; otherwise the material is written without tex.
            if (mat.texture != null && (genTexImageFile || mat.texture.ImageFilePath != null))
            {
                string name = null;
                if (genTexImageFile)
                {
                    // The PNG goes next to the output file, named after the texture; if wood.png
                    // exists the loop tries wood2.png, wood3.png and so on until a free name is
                    // found.
                    name = Path.Combine(Path.GetDirectoryName(saveFilePath), mat.texture.name);
                    if (File.Exists(name + ".png"))
                    {
                        int i;
                        for (i = 2; File.Exists(name + i.ToString() + ".png"); ++i) ;
                        name += i.ToString();
                    }
                    name += ".png";
                    sw.Write(" tex(\"{0}\")\r\n", name);
                    // The tex line holds the full combined path, and the image is saved after that
                    // line is written.
                    mat.texture.SaveAsImageFile(name, ImageFormat.Png);
                }
                else if (mat.texture.ImageFilePath != null)
                {
                    // Without image generation the texture's original path is written unchanged,
                    // relative or absolute.
                    name = mat.texture.ImageFilePath;
                    sw.Write(" tex(\"{0}\")\r\n", name);
                }
            }
            else
            {
                sw.Write("\r\n");
            }
        }

        // 座標変換はMatrixを合成した上でいれる

        private static void WriteMQObject(StreamWriter sw, Model model,float scale, List<GLSharp.Material> allMaterials, string objName, float[] matrix)
        {
            // Writes one Object chunk. The header values are derived from the model's Position,
            // and the same Position is composed into the matrix received from the caller, which
            // then transforms the vertices written by WriteVertexes.
            GLSharp.Position pos = model.position;
            
            // ワールド座標を計算
            float[] worldPos = GLSharp.Vector.GetTranslated(pos.positionWorld,
                GLSharp.Matrix.GetTransformedVector(pos.positionLocal,
                pos.rotationMatrixWorld));
            // The translation written is the world position plus the local offset rotated by the
            // world matrix, multiplied by the save scale.
            GLSharp.Vector.Scale(worldPos, scale, scale, scale);

            // 回転行列=> 世界行列　x　局所行列
            float[] matrixResult = GLSharp.Matrix.GetMultiplied(pos.rotationMatrixWorld,
                pos.rotationMatrixLocal);
            // 回転行列=> HPBの角度に変換
            float[] hpb = GLSharp.Matrix.GetHPBAngleFromRotationMatrix(matrixResult);

            // Composition order: world translation, world rotation, local translation, local
            // rotation, then scale; this matrix is the one used to transform every vertex of this
            // object and, through the caller's stack, of its children.
            GLSharp.Matrix.Translate(matrix, pos.positionWorld);
            GLSharp.Matrix.Multiply(matrix, pos.rotationMatrixWorld);
            GLSharp.Matrix.Translate(matrix, pos.positionLocal);
            GLSharp.Matrix.Multiply(matrix, pos.rotationMatrixLocal);
            GLSharp.Matrix.Scale(matrix ,pos.scale);
            
            // Newlines are removed from the name so it stays on the one Object line.
            sw.WriteLine("Object \"" + objName.Replace("\n", null) + "\" {");            
            // The depth value comes from GetDepth on the model, as stored in the hierarchy.
            sw.WriteLine("\tdepth " + model.GetDepth().ToString());
            sw.WriteLine("\tscale {0} {1} {2}", model.position.scale[0], model.position.scale[1], model.position.scale[2]);
            sw.WriteLine("\trotation {0} {1} {2}", hpb[0], hpb[1], hpb[2]);
            sw.WriteLine("\ttranslation {0} {1} {2}", worldPos[0], worldPos[1], worldPos[2]);
            // 15 marks a visible object and 0 a hidden one; the loader hides any object whose
            // visible line contains a 0 after its first character.
            sw.WriteLine("\tvisible {0}", (model.Visible ? 15 : 0).ToString());
            if (model is MeshModel)
            {
                MeshModel mq = (MeshModel)model;
                // Shading 0 is FLAT and anything else is written as 1, the values the loader
                // accepts.
                if (mq.mesh != null)
                    sw.WriteLine("\tshading {0}", ((mq.mesh.shadingModel == GL.ShadingModel.FLAT) ? 0 : 1).ToString());


                if (mq.mesh != null)
                    sw.WriteLine("\tfacet {0}", mq.mesh.SmoothingAngle);
                // Both writers emit an empty block when the mesh is null, so the chunk stays well
                // formed.
                WriteVertexes(sw, mq.mesh, matrix,scale);
                WriteFaces(sw, mq.mesh, allMaterials);                        
            }
            sw.WriteLine("}");
        }

        /// <summary>
        /// Writes each vertex transformed by the composed matrix and then multiplied by the save
        /// scale: with scale 2, a transformed (1, 0, 3) is written as 2 0 6. A null mesh or an
        /// empty vertex list still produces an empty "vertex 0" block.
        /// </summary>
        private static void WriteVertexes(StreamWriter sw, GLSharp.Mesh mesh, float[] matrixStack, float scale)
        {
            if (mesh == null || mesh.Vertexes.Count == 0)
            {
                sw.WriteLine("\tvertex 0 {");                
                sw.WriteLine("\t}");
                return;
            }
            sw.WriteLine("\tvertex " + mesh.Vertexes.Count.ToString() + " {");
            for (int i = 0; i < mesh.Vertexes.Count; i++)
            {
                float[] vertex = GLSharp.Matrix.GetTransformedVector(mesh.Vertexes[i], matrixStack);

                sw.WriteLine("\t\t {0} {1} {2}", vertex[0] * scale, vertex[1] * scale, vertex[2] * scale);
            }
            sw.WriteLine("\t}");
        }

        /// <summary>
        /// Writes one line per primitive: vertex count, indices, material number, then optional UV
        /// and COL data, each reversed so the order that ParsePrimitiveLine reversed on load is
        /// restored.
        /// </summary>
        private static void WriteFaces(StreamWriter sw, GLSharp.Mesh mesh, List<GLSharp.Material> materials)
        {
            if (mesh == null || mesh.Primitives == null)
            {
                sw.WriteLine("\tface 0 {");
                sw.WriteLine("\t}");
                return;
            }
            sw.WriteLine("\tface " + mesh.Primitives.Count.ToString() + " {");
            GLSharp.Primitive prim;
            int matnum = 0;
            for (int i = 0; i < mesh.Primitives.Count; i++)
            {
                prim = mesh.Primitives[i];
                // The material number is the index of the primitive's material in the shared list,
                // compared by reference; when no entry matches, matnum keeps the value from the
                // previous primitive, starting at 0.
                for (int j = 0, len = materials.Count; j < len; j++)
                {
                    if (prim.material == materials[j])
                    {
                        matnum = j;
                        break;
                    }
                }
                int primLen = prim.vertexIndex.Length;
                // Stored indices [2, 1, 0] are written as V(0 1 2); counts outside 1 to 4 match no
                // case, so no count, V or M text is written for them.
                switch (primLen)
                {
                    case 1:
                        sw.Write("\t\t{0} V({1}) M({2})", prim.vertexIndex.Length, prim.vertexIndex[0], matnum);
                        break;
                    case 2:
                        sw.Write("\t\t{0} V({1} {2}) M({3})", prim.vertexIndex.Length, prim.vertexIndex[1], prim.vertexIndex[0], matnum);
                        break;
                    case 3:
                        sw.Write("\t\t{0} V({1} {2} {3}) M({4})", prim.vertexIndex.Length, prim.vertexIndex[2], prim.vertexIndex[1], prim.vertexIndex[0], matnum);
                        break;
                    case 4:
                        sw.Write("\t\t{0} V({1} {2} {3} {4}) M({5})", prim.vertexIndex.Length, prim.vertexIndex[3], prim.vertexIndex[2], prim.vertexIndex[1], prim.vertexIndex[0], matnum);
                        break;
                }

                if (prim.uv != null)
                {
                    // Pairs are written from last to first with v flipped back to 1 - v, the
                    // inverse of the loader: stored (1,0), (1,1), (0,1) become UV(0 0 1 0 1 1).
                    sw.Write(" UV({0} {1}", prim.uv[prim.uv.Length - 1][0], (1 - prim.uv[prim.uv.Length - 1][1]));
                    for (int j = prim.uv.Length - 2; j >= 0; j--)
                    {
                        sw.Write(" {0} {1}", prim.uv[j][0], (1 - prim.uv[j][1]));
                    }
                    sw.Write(")");
                }
                if (prim.vertexColor != null)
                {
                    // 頂点の並びと同じく逆順に書く
                    int last = prim.vertexColor.Length - 1;
                    // Packs the four channels into one unsigned value with channel 0 in the lowest
                    // byte; [1, 0, 0, 1] gives 255 + (255 << 24) = 4278190335, and fractional
                    // products are truncated by the cast, so 0.5 * 255 = 127.5 becomes 127.
                    uint col = (uint)(prim.vertexColor[last][0] * 255) + (((uint)(prim.vertexColor[last][1] * 255)) << 8) + (((uint)(prim.vertexColor[last][2] * 255) << 16)) + (((uint)(prim.vertexColor[last][3] * 255)) << 24);
                    sw.Write(" COL(" + col.ToString());
                    for (int j = last - 1; j >= 0; j--)
                    {
                        col = (uint)(prim.vertexColor[j][0] * 255) + (((uint)(prim.vertexColor[j][1] * 255)) << 8) + (((uint)(prim.vertexColor[j][2] * 255) << 16)) + (((uint)(prim.vertexColor[j][3] * 255)) << 24);                        
                        sw.Write(" " + col.ToString());
                    }
                    sw.Write(")");
                }
                sw.Write("\r\n");
            }
            sw.WriteLine("\t}");
        }
        
        /// <summary>
        /// 使用マテリアル一覧を取得
        /// </summary>
        public List<GLSharp.Material> GetAllMaterials()
        {            
            // Collects the materials of this node's mesh as they are, then appends each material
            // from the MeshModel descendants, depth-first, that is not already in the list by
            // reference; children that are not MeshModel and their subtrees contribute nothing.
            List<GLSharp.Material> materialList = new List<GLSharp.Material>();            

            if (mesh != null && mesh.Materials != null)
            {
                materialList.AddRange(mesh.Materials);
            }
            for (int i = 0; i < children.Count; i++)
            {
                if (children[i] is MeshModel)
                {
                    MeshModel mo = (MeshModel)children[i];
                    List<GLSharp.Material> meshMaterialList = mo.GetAllMaterials();

                    for (int j = 0; j < meshMaterialList.Count; j++)
                    {
                        bool exist = false;
                        for (int k = 0; k < materialList.Count; k++)
                        {
                            if (meshMaterialList[j] == materialList[k])
                            {
                                exist = true;
                                break;
                            }
                        }
                        if (!exist)
                        {
                            materialList.Add(meshMaterialList[j]);
                        }
                    }
                }
            }
            return materialList;
        }

        public override object Clone()
        {
            return base.Clone();
        }

        public override object Clone(bool cloneFields)
        {
            if (cloneFields)
            {
                // With cloneFields the mesh is cloned and the children collection is cloned with
                // the new model passed as its owner; without it, the plain Clone path is used.
                MeshModel cloned = (MeshModel)base.Clone();
                if (this.mesh != null)
                    cloned.mesh = (GLSharp.Mesh)this.mesh.Clone();
                cloned.children = (ModelCollection)this.children.Clone(cloned, true);
                return cloned;
            }
            return Clone();
        }

        public object Clone(bool mesh, bool childrenCollection, bool childrenClone)
        {
            // Shallow-clones through Model.Clone, then applies the flags: mesh clones the mesh,
            // childrenCollection gives the clone its own children collection, and childrenClone
            // also replaces each child with a clone made with the same three flags.
            MeshModel cloned = (MeshModel)base.Clone();
            if (mesh && this.mesh != null)
                cloned.mesh = (GLSharp.Mesh)this.mesh.Clone();
            if (childrenCollection)
            {
                cloned.children = (ModelCollection)this.children.Clone(cloned);
                
                // 子要素のディープクローン
                if (childrenClone)
                {
                    for (int i = 0; i < this.children.Count; i++)
                    {
                        if (this.children[i] is MeshModel)
                        {
                            // Children are cloned recursively with the same flags, so with all
                            // three set the whole subtree, meshes included, is copied.
                            cloned.children[i] = (MeshModel)((MeshModel)this.children[i]).Clone(mesh, childrenCollection, childrenClone);
                        }
                        else
                        {
                            cloned.children[i] = (Model)this.children[i].Clone(mesh, childrenCollection, childrenClone);
                        }
                    }
                }
            }
            else
            {
                // Without childrenCollection the clone gets a new, empty collection owned by
                // itself, so it has no children; childrenClone has no effect in this case.
                cloned.children = new ModelCollection(cloned);
            }
            return cloned;
        }
    }
}
