/*
 * Holds a mesh as a shared list of vertex coordinate arrays plus primitives that index into it by
 * position, each carrying its own material, face normal, per-corner normals, UVs and colours.
 * GenNormals fills the normals that DrawSmooth and DrawFlat need, averaging neighbouring face
 * normals only where the dot product of two face normals exceeds the cosine of SmoothingAngle. The
 * draw methods issue OpenGL immediate-mode calls and batch runs of consecutive primitives that
 * share vertex count and material, which is why SortPrimitives groups them. Draw runs the face
 * pass first and then the optional wireframe, vertex point and normal overlays, which share GL
 * state through push/pop pairs and the lineAsPoints flag. Clone copies the lists and relinks
 * primitive materials by index.
 */
using System;
using System.Collections.Generic;
using GL;

namespace GLSharp {
	/// <summary>
	/// メッシュの描画クラス
	/// </summary>
	public class Mesh : ICloneable {
		/// <summary>
		/// Vertex positions; x, y and z are read from indices 0 to 2 of each array. Primitives
		/// refer to entries by list position, so inserting or removing an entry shifts every index
		/// that follows it.
		/// </summary>
		private List<float[]> vertexes = new List<float[]>();
		/// <summary>
		/// Materials owned by the mesh. AddPrimitive adds each non-null material once, and the
		/// Clone paths that relink materials find a primitive's material here by IndexOf and throw
		/// when it is missing.
		/// </summary>
		private List<Material> materials = new List<Material>();
		/// <summary>
		/// Primitives in draw order; the length of each vertexIndex array, 1 to 4, selects point,
		/// line, triangle or quad handling, and other lengths are skipped by the draw switches and
		/// by normal generation.
		/// </summary>
		private List<Primitive> primitives = new List<Primitive>();

		/// <summary>
		/// 頂点のリスト
		/// </summary>
		public List<float[]> Vertexes {
			// Returns the field itself rather than a copy, so edits through it change the mesh;
			// GenNormals and every draw method read these positions directly.
			get {return vertexes;}
		}

		/// <summary>
		/// マテリアルの配列
		/// </summary>
		public List<Material> Materials {
			get {return materials;}
		}

		/// <summary>
		/// プリミティブの配列
		/// </summary>
		public List<Primitive> Primitives {
			// Adding to this list directly skips AddPrimitive, so the primitive's material is not
			// registered in Materials and Clone() or Clone(true) then throws for it.
			get {return primitives;}
		}

		/// <summary>
		/// Cached cosine of smoothingAngle, so GenNormals compares each dot product against it
		/// without trigonometry per pair; the initial 59.5 degrees gives about 0.508. The two
		/// fields stay in step only through the SmoothingAngle setter.
		/// </summary>
		private float smoothingBound = (float)Math.Cos(59.5 / 180 * Math.PI);
		private float smoothingAngle = 59.5f;
		
		/// <summary>
		/// スムージングをかける閾値
		/// </summary>
		public float SmoothingAngle {
			get { return smoothingAngle; }
			// Recomputes the bound from degrees. For example 90 gives a bound of 0, so faces whose
			// normals have a positive dot product are smoothed, while 0 gives 1, which only a dot
			// product above 1 can pass.
			set { smoothingAngle = value; smoothingBound = (float)Math.Cos(value * Math.PI / 180.0); }
		}

		public float SmoothingBound {
			get { return smoothingBound; }
		}
		
		/// <summary>
		/// Draw, DrawWireFrame and DrawVertexes take the smooth path only when this equals SMOOTH;
		/// every other value goes through the flat path.
		/// </summary>
		public GL.ShadingModel shadingModel = GL.ShadingModel.FLAT;
		
		/// <summary>
		/// ラインの幅
		/// </summary>
		public float lineWidth = 1.0f;
		
		/// <summary>
		/// 点の大きさ
		/// </summary>
		public float pointSize = 4.0f;

		/// <summary>
		/// ワイヤーフレームの線の幅
		/// </summary>
		public float wireframeLineWidth = 1.0f;
		/// <summary>
		/// ワイヤーフレームの線のマテリアル
		/// </summary>
		public Material wireframeMaterial = new Material("Wireframe", 0.0f, 1.0f, 0.0f, 1.0f);
		
		/// <summary>
		/// 頂点の描画の大きさ
		/// </summary>
		public float vertexPointSize = 4.0f;
		/// <summary>
		/// 頂点のマテリアル
		/// </summary>
		public Material vertexMaterial = new Material("Vertex", System.Drawing.Color.Blue, 1.0f);
		
		/// <summary>
		/// 頂点法線の長さ
		/// </summary>
		public float vertexNormalLength = 1.0f;
		/// <summary>
		/// 頂点法線の線の幅
		/// </summary>
		public float vertexNormalWidth = 1.0f;
		/// <summary>
		/// 頂点法線のマテリアル
		/// </summary>
		public Material vertexNormalMaterial = new Material("VertexNormal", System.Drawing.Color.Orange, 1.0f);
		
		/// <summary>
		/// 面法線の長さ
		/// </summary>
		public float faceNormalLength = 1.0f;
		/// <summary>
		/// 面法線の線の幅
		/// </summary>
		public float faceNormalWidth = 1.0f;
		/// <summary>
		/// 面法線のマテリアル
		/// </summary>
		public Material faceNormalMaterial = new Material("FaceNormal", System.Drawing.Color.Crimson, 1.0f);
		
		/// <summary>
		/// 面を描画するか
		/// </summary>
		public bool showFaces = true;

		/// <summary>
		/// ワイヤーフレームを描画するか
		/// </summary>
		public bool showWireFrame;
		
		/// <summary>
		/// ワイヤーフレームをLightingするか
		/// </summary>
		public bool wireframeLighting;

		/// <summary>
		/// 面に隠されているか
		/// </summary>
		public bool hiddenByFaces;
		
		/// <summary>
		/// When true, DrawWireFrame draws lines in each primitive's own material instead of
		/// wireframeMaterial.
		/// </summary>
		public bool wireframeUseFaceMaterial;

		/// <summary>
		/// Passed as PolygonOffset(polygonOffsetFactor, polygonOffsetUnits) by Draw while filled
		/// faces are drawn under a wireframe or vertex points, pushing the faces back in depth so
		/// lines and points lying on them pass the depth test.
		/// </summary>
		public float polygonOffsetUnits = 0.5f;
		public float polygonOffsetFactor = 0.5f;
		
		/// <summary>
		/// 頂点の座標を表す点を描画するか
		/// </summary>
		public bool showVertexPoints;
		/// <summary>
		/// 頂点の座標を表す点に面のマテリアルを使用するか（そうでなければ、vertexMaterialが使用されます）
		/// </summary>
		public bool vertexPointsUseFaceMaterial;
		/// <summary>
		/// 頂点の座標を表す点をLightingするか
		/// </summary>
		public bool vertexPointsLighting;
		
		/// <summary>
		/// 頂点の法線ベクトルを表す線を描画するか
		/// </summary>
		public bool showVertexNormals;
		/// <summary>
		/// 面の法線ベクトルを表す線を描画するか
		/// </summary>
		public bool showFaceNormals;
		
		/// <summary>
		/// Used only by Draw's depth-only pass, where colour writes are masked off, so its colour
		/// never reaches the screen; being static, it is shared by every mesh.
		/// </summary>
		private static readonly Material clearMaterial = new Material("Dummy Clear", 0, 0, 0, 0, 0, 0, 0, 0, 1);

		/// <summary>
		/// Covers every primitive; with an empty list the range becomes 0..-1 and the overload
		/// returns before using it.
		/// </summary>
		public void GenNormals () {
			GenNormals(0, primitives.Count - 1);
		}
		/// <summary>
		/// Works in four passes over the inclusive range from..to: compute face normals and zeroed
		/// corner normals, list for each vertex the triangles and quads that use it, add each
		/// passing pair's face normals into each other's corner at that vertex, then add the face's
		/// own normal and normalize. Only primitives inside the range count as neighbours, so faces
		/// outside it do not smooth across the boundary. Both ends must be valid primitive indices.
		/// </summary>
		public void GenNormals(int from, int to) {
			float bound = SmoothingBound;
			// An empty vertex or primitive list leaves every primitive unchanged.
			if (vertexes.Count == 0) return;
			if (primitives.Count == 0) return;
			
			for (int i = from; i <= to; i++) {
				// Triangles and quads get a face normal from their corner positions and fresh
				// corner normal arrays, so each call restarts accumulation from zero instead of
				// adding to earlier results.
				if (primitives[i].vertexIndex.Length == 3) {
					primitives[i].faceNormal = Vector.GetVerticalVector(vertexes[primitives[i].vertexIndex[0]], vertexes[primitives[i].vertexIndex[1]], vertexes[primitives[i].vertexIndex[2]]);
					primitives[i].vertexNormal = new float[3][];
					for (int j = 0; j < 3; j++) primitives[i].vertexNormal[j] = new float[3];
				}
				else if (primitives[i].vertexIndex.Length == 4) {
					primitives[i].faceNormal = Vector.GetVerticalVector(vertexes[primitives[i].vertexIndex[0]], vertexes[primitives[i].vertexIndex[1]], vertexes[primitives[i].vertexIndex[2]], vertexes[primitives[i].vertexIndex[3]]);
					primitives[i].vertexNormal = new float[4][];
					for (int j = 0; j < 4; j++) primitives[i].vertexNormal[j] = new float[3];
				}
				else primitives[i].faceNormal = new float[3];
			}
			
			// Sized by the vertex count, so every index in a primitive's vertexIndex must be below
			// vertexes.Count or the counting pass throws.
			int[][] vertexFaceRefTable = new int[vertexes.Count][];
			int[] refCount = new int[vertexes.Count];
			int vertex;
			// Counting pass: refCount[v] becomes the number of corners in range, from triangles
			// and quads only, that use vertex v.
			for (int i = from; i <= to; i++) {
				if (primitives[i].vertexIndex.Length < 3) continue;
				for (int j = 0; j < primitives[i].vertexIndex.Length; j++) {
					vertex = primitives[i].vertexIndex[j];
					refCount[vertex]++;
				}
			}
			// Allocates each vertex's list at exactly its count, then resets the counter so the
			// fill pass can reuse it as a write cursor.
			for (int i = 0; i < vertexFaceRefTable.Length; i++) {
				vertexFaceRefTable[i] = new int[refCount[i]];
				refCount[i] = 0;
			}
			int vertexCount;
			// Fill pass in the same order as the counting pass, so each slot is written once; for
			// example, if vertex 5 is used by primitives 2 and 7, vertexFaceRefTable[5] ends as
			// {2, 7}.
			for (int i = from; i <= to; i++) {
				vertexCount = primitives[i].vertexIndex.Length;
				if(vertexCount < 3)continue;
				for (int j = 0; j < vertexCount; j++) {
					vertex = primitives[i].vertexIndex[j];
					vertexFaceRefTable[vertex][refCount[vertex]++] = i;
				}
			}

			Primitive prim1, prim2;
			float distance;
			int iPrim1, iPrim2;
			
			// Visits each unordered pair of primitives sharing vertex i once, with k always after
			// j, and updates both sides, so three faces around a vertex give three pairs.
			for (int i = 0; i < vertexFaceRefTable.Length; i++) {
				for (int j = 0; j < vertexFaceRefTable[i].Length - 1; j++) {
					iPrim1 = vertexFaceRefTable[i][j];
					prim1 = primitives[iPrim1];
					
					for (int k = j + 1; k < vertexFaceRefTable[i].Length; k++) {
						iPrim2 = vertexFaceRefTable[i][k];
						prim2 = primitives[iPrim2];
						
						// Holds the dot product of the two face normals, which is the cosine of
						// the angle between them when both have length 1.
						distance = Vector.Dot(prim1.faceNormal, prim2.faceNormal);
						
						// Strict comparison: a pair exactly at the bound is not smoothed.
						if (distance > bound) {
							// Normals are stored per corner, so the corners that reference vertex
							// i are found by scanning the primitive's index list, and only those
							// receive the neighbour's face normal.
							for (int l = 0; l < prim1.vertexIndex.Length; l++) {
								if (prim1.vertexIndex[l] == i) {
									prim1.vertexNormal[l][0] += prim2.faceNormal[0];
									prim1.vertexNormal[l][1] += prim2.faceNormal[1];
									prim1.vertexNormal[l][2] += prim2.faceNormal[2];
								}
							}
							for (int l = 0; l < prim2.vertexIndex.Length; l++) {
								if (prim2.vertexIndex[l] == i) {
									prim2.vertexNormal[l][0] += prim1.faceNormal[0];
									prim2.vertexNormal[l][1] += prim1.faceNormal[1];
									prim2.vertexNormal[l][2] += prim1.faceNormal[2];
								}
							}
						}
					}
				}
			}
			
			float lsq;
			
			// Final pass: lsq is measured before the face's own normal is added, so a corner that
			// received no neighbour normals ends equal to the face normal and is not passed to
			// Normalize. Example: own normal (0,0,1) plus one smoothed neighbour (0,1,0) sums to
			// (0,1,1) before Vector.Normalize is applied.
			for (int i = from; i <= to; i++) {
				if (primitives[i].vertexIndex.Length >= 3) {
					prim1 = primitives[i];
					for (int j = 0; j < prim1.vertexNormal.Length; j++) {
						lsq = Vector.GetLength2(prim1.vertexNormal[j]);
						prim1.vertexNormal[j][0] += prim1.faceNormal[0];
						prim1.vertexNormal[j][1] += prim1.faceNormal[1];
						prim1.vertexNormal[j][2] += prim1.faceNormal[2];
						if(lsq != 0)Vector.Normalize(prim1.vertexNormal[j]);
					}
				}
			}
		}
		
		/// <summary>
		/// プリミティブの頂点の順番をひっくり返します
		/// </summary>
		/// <param name="from">ひっくり返す範囲の開始</param>
		/// <param name="to">ひっくり返す範囲の終了</param>
		public void FlipFaces(int from, int to) {
			// An empty vertex or primitive list makes this a no-op; otherwise from..to is
			// inclusive and must lie within the primitive list.
			if (vertexes.Count == 0) return;
			if (primitives.Count == 0) return;
			for (int i = from; i <= to; i++) {
				if (primitives[i].vertexIndex.Length == 3) {
					// Reversing turns [0,1,2] into [2,1,0], which reverses winding; the per-corner
					// arrays below are reversed the same way so each vertex keeps its own normal,
					// UV and colour.
					Array.Reverse(primitives[i].vertexIndex);

					// Stored normals are negated in place rather than recomputed, and a missing
					// normal stays missing.
					if(primitives[i].faceNormal != null) Vector.Multiply(primitives[i].faceNormal, -1);

					if (primitives[i].vertexNormal != null) {
						Array.Reverse(primitives[i].vertexNormal);
						for(int j = 0; j < 3; j++)Vector.Multiply(primitives[i].vertexNormal[j], -1);
					}
					
					if (primitives[i].uv != null) Array.Reverse(primitives[i].uv);
					
					if (primitives[i].vertexColor != null) Array.Reverse(primitives[i].vertexColor);
				}
				else if (primitives[i].vertexIndex.Length == 4) {
					Array.Reverse(primitives[i].vertexIndex);
					
					if(primitives[i].faceNormal != null) Vector.Multiply(primitives[i].faceNormal, -1);
					
					if (primitives[i].vertexNormal != null) {
						Array.Reverse(primitives[i].vertexNormal);
						for(int j = 0; j < 4; j++)Vector.Multiply(primitives[i].vertexNormal[j], -1);
					}
					
					if (primitives[i].uv != null) Array.Reverse(primitives[i].uv);
					
					if (primitives[i].vertexColor != null) Array.Reverse(primitives[i].vertexColor);
				}
			}
		}
		
		/// <summary>
		/// 現在のプリミティブの頂点の順番をひっくり返します
		/// </summary>
		public void FlipFaces() { FlipFaces(0, primitives.Count - 1); }
		
		/// <summary>
		/// プリミティブの頂点の順番をひっくり返します
		/// </summary>
		/// <param name="from">ひっくり返す範囲の開始</param>
		/// <param name="to">ひっくり返す範囲の終了</param>
		/// <param name="direction">向きの基準</param>
		public void FlipFaces(int from, int to, float[] direction) {
			// Same flip as FlipFaces(from, to), but applied only to faces whose normal, recomputed
			// from the current vertex positions rather than read from faceNormal, points away from
			// direction.
			Vector.Normalize(direction);
			float[] verticalVector = null;

			if (vertexes.Count == 0) return;
			if (primitives.Count == 0) return;
			for (int i = from; i <= to; i++) {
				if (primitives[i].vertexIndex.Length == 3) {
					verticalVector = Vector.GetVerticalVector(vertexes[primitives[i].vertexIndex[0]], vertexes[primitives[i].vertexIndex[1]], vertexes[primitives[i].vertexIndex[2]]);
					
					// A dot product below zero means the face points more than 90 degrees away
					// from direction; direction (0,0,1) and normal (0,0,-1) give -1 and the face
					// is flipped, while a face perpendicular to direction, with dot 0, is left
					// alone.
					if (Vector.Dot(direction, verticalVector) < 0) {
						Array.Reverse(primitives[i].vertexIndex);

						if(primitives[i].faceNormal != null)Vector.Multiply(primitives[i].faceNormal, -1);

						if (primitives[i].vertexNormal != null) {
							Array.Reverse(primitives[i].vertexNormal);
							for(int j = 0; j < 3; j++)Vector.Multiply(primitives[i].vertexNormal[j], -1);
						}
						
						if (primitives[i].uv != null) Array.Reverse(primitives[i].uv);
						
						if (primitives[i].vertexColor != null) Array.Reverse(primitives[i].vertexColor);
					}
				}
				else if (primitives[i].vertexIndex.Length == 4) {
					verticalVector = Vector.GetVerticalVector(vertexes[primitives[i].vertexIndex[0]], vertexes[primitives[i].vertexIndex[1]], vertexes[primitives[i].vertexIndex[2]], vertexes[primitives[i].vertexIndex[3]]);
					
					if (Vector.Dot(direction, verticalVector) < 0) {
						Array.Reverse(primitives[i].vertexIndex);
						
						if(primitives[i].faceNormal != null) Vector.Multiply(primitives[i].faceNormal, -1);
						
						if (primitives[i].vertexNormal != null) {
							Array.Reverse(primitives[i].vertexNormal);
							for(int j = 0; j < 4; j++)Vector.Multiply(primitives[i].vertexNormal[j], -1);
						}
						
						if (primitives[i].uv != null) Array.Reverse(primitives[i].uv);
						
						if (primitives[i].vertexColor != null) Array.Reverse(primitives[i].vertexColor);
					}
				}
			}
		}
		
		/// <summary>
		/// 現在のプリミティブの頂点の順番をひっくり返します
		/// </summary>
		/// <param name="direction">向きの基準</param>
		public void FlipFaces(float[] direction) { FlipFaces(0, primitives.Count - 1, direction); }
		
		/// <summary>
		/// 頂点を移動する
		/// </summary>
		/// <param name="translation">移動ベクトル</param>
		public void TranslateVertices(float[] translation) {
			// Passes each vertex to Vector.Translate with the same vector; face and corner normals
			// are not touched.
			for (int i = 0; i < vertexes.Count; i++) {
				Vector.Translate(vertexes[i], translation);
			}
		}
		
		/// <summary>
		/// 頂点を相対移動する
		/// </summary>
		/// <param name="translation">移動ベクトル</param>
		public void TranslateRVertices(float[] translation) {
			// Same loop, passing each vertex to Vector.Translate_R.
			for (int i = 0; i < vertexes.Count; i++) {
				Vector.Translate_R(vertexes[i], translation);
			}
		}
		
		/// <summary>
		/// 頂点の座標を拡大する
		/// </summary>
		/// <param name="scale_x">x軸方向の拡大率</param>
		/// <param name="scale_y">y軸方向の拡大率</param>
		/// <param name="scale_z">z軸方向の拡大率</param>
		public void ScaleVertices(float scale_x, float scale_y, float scale_z) {
			// Multiplies each coordinate in place; stored normals and corner order are not
			// updated, so after a non-uniform or negative scale the normals no longer follow the
			// geometry until GenNormals or FlipFaces runs again.
			for (int i = 0; i < vertexes.Count; i++) {
				vertexes[i][0] *= scale_x;
				vertexes[i][1] *= scale_y;
				vertexes[i][2] *= scale_z;
			}
		}
		
		/// <summary>
		/// 頂点の座標を回転する
		/// </summary>
		/// <param name="rotationMatrix">回転行列</param>
		public void TransformVertices(float[] rotationMatrix) {
			// Applies Matrix.TransformVector to each vertex with the given matrix; normals are
			// left as they were.
			for (int i = 0; i < vertexes.Count; i++) {
				Matrix.TransformVector(vertexes[i], rotationMatrix);
			}
		}

		/// <summary>
		/// プリミティブを頂点数の順にソートした後、マテリアルの不透明度の高い順にソートする
		/// </summary>
		public void SortPrimitives() {
			// First ordering by vertex count: points, then lines, triangles and quads.
			primitives.Sort(
				delegate(Primitive prim1, Primitive prim2) {
					return prim1.vertexIndex.Length - prim2.vertexIndex.Length;
				}
			);
			// Second ordering: primitives with no material come first, then higher alpha
			// (Color[3]) before lower, so 1.0 precedes 0.5; equal-alpha materials are ordered by
			// hash code, placing primitives of one material together unless two materials share a
			// hash code, so the draw loops apply each material once per run.
			primitives.Sort(
				delegate(Primitive prim1, Primitive prim2) {
					if (prim1.material == prim2.material) return 0;
					if (prim1.material == null) return -1;
					if (prim2.material == null) return 1;
					int s = prim2.material.Color[3].CompareTo(prim1.material.Color[3]);
					if (s != 0) return s;
					return prim1.material.GetHashCode().CompareTo(prim2.material.GetHashCode());
				}
			);
		}
		
		/// <summary>
		/// Appends the primitive and registers its material in Materials unless it is null or
		/// already present, which Clone relies on to relink materials.
		/// </summary>
		public void AddPrimitive(Primitive prim) {
			primitives.Add(prim);
			if (prim.material != null) {
				if (!materials.Contains(prim.material)) materials.Add(prim.material);
			}
		}
		
		/// <summary>
		/// Smoothのときのメッシュの描画
		/// </summary>
		public void DrawSmooth() {
			// An empty mesh returns before any GL call.
			if (primitives.Count == 0) return;

			int vertexCount;
			bool texture = false;
			bool vertexColor = false;

			int vertexIndex;
			Primitive prim;
			Material mat = null;
			// Sets the shade model without saving it, so it stays SMOOTH after return.
			GL.gl.ShadeModel(GL.ShadingModel.SMOOTH);

			// 最初の色を設定します
			mat = primitives[0].material;
			
			// A null material turns off textures and per-vertex colour for its primitives and
			// applies nothing, so the GL material applied last stays in effect.
			if (mat == null) {
				texture = false;
				vertexColor = false;
			}
			else {
				texture = (mat.texture != null);
				vertexColor = mat.vertexColor;
				mat.ApplyMaterials(true);
			}
			
			int n = primitives.Count;
			for (int i = 0; i < n; i++) {		// 描画の迴ｰ
				// 色を設定し直します
				if(primitives[i].material != mat) {	// もし、前の色と違う色なら…
					mat = primitives[i].material;
					if(mat == null) {
						texture = false;
						vertexColor = false;
					}
					else {
						texture = (mat.texture != null);
						vertexColor = mat.vertexColor;
						mat.ApplyMaterials(true);
					}
				} 

				// プリミティブの頂点数をとっておきます
				vertexCount = primitives[i].vertexIndex.GetLength(0);
				
				// 四角形・三角形・線分・頂点の描画
				switch (vertexCount) {
					// Opens one QUADS batch and keeps adding following primitives while they share
					// this material and have four corners; the inner ++i leaves i on the last one
					// drawn so the outer for moves on to the next undrawn primitive.
					case 4:
						GL.gl.Begin(GL.BeginMode.QUADS);
						while (true) {		// 描画
							prim = primitives[i];
							for (int j = 0; j < 4; j++) {
								vertexIndex = prim.vertexIndex[j];	// 座標のインデックス
								
								// Per-vertex colour applies the corner's colour, or the material
								// colour when the primitive has none, before that corner's
								// Vertex3.
								if (vertexColor) {					// 頂点カラー
									if (prim.vertexColor == null) mat.ApplyMaterials(mat.Color);
									else mat.ApplyMaterials(prim.vertexColor[j]);
								}
								
								if (texture && prim.uv != null) {		// UV座標のインデックス
									GL.gl.TexCoord2(prim.uv[j]);
								}
								{
									// A missing corner normal throws, so GenNormals must have run;
									// the normal is sent before Vertex3 because GL attaches the
									// current normal to a vertex when the vertex is issued.
									if (prim.vertexNormal[j] == null) throw new Exception("頂点法線がnullです。 : primitive[" + i.ToString() + "]");
									GL.gl.Normal(prim.vertexNormal[j]);
									GL.gl.Vertex3(vertexes[vertexIndex]);	// 座標
								}
							}
							// Checks for the last primitive first so primitives[i+1] is never read
							// past the end.
							if (i == n - 1 || primitives[i+1].material != mat) break;
							vertexCount = primitives[i+1].vertexIndex.Length;
							if (vertexCount != 4) break;
							++i;
						}
						GL.gl.End();
						break;
					// Same batching for triangles.
					case 3:
						GL.gl.Begin(GL.BeginMode.TRIANGLES);
						while (true) {		// 描画
							prim = primitives[i];
							for (int j = 0; j < 3; j++) {
								vertexIndex = prim.vertexIndex[j];	// 座標のインデックス
								
								if (vertexColor) {						// 頂点カラー
									if (prim.vertexColor == null) mat.ApplyMaterials(mat.Color);
									else mat.ApplyMaterials(prim.vertexColor[j]);
								}
								
								if (texture && prim.uv != null) {		// UV座標のインデックス
									GL.gl.TexCoord2(prim.uv[j]);
								}
								{
									if (prim.vertexNormal[j] == null) throw new Exception("頂点法線がnullです。 : primitive[" + i.ToString() + "]");
									GL.gl.Normal(prim.vertexNormal[j]);
									GL.gl.Vertex3(vertexes[vertexIndex]);	// 座標
								}
							}
							if (i == n - 1 || primitives[i+1].material != mat) break;
							vertexCount = primitives[i+1].vertexIndex.Length;
							if (vertexCount != 3) break;
							++i;
						}
						GL.gl.End();
						break;
					// Lines are drawn unlit; while lineAsPoints is set, during DrawVertexes, their
					// end points are drawn as points of pointSize instead. Each branch pushes one
					// more attribute group, which the second PopAttrib after End undoes.
					case 2:
						GL.gl.PushAttrib(AttribMask.LIGHTING_BIT);
						GL.gl.Disable(EnableCapability.LIGHTING);
						if (lineAsPoints) {
							GL.gl.PushAttrib(AttribMask.POINT_BIT);
							GL.gl.PointSize(pointSize);
							GL.gl.Begin(GL.BeginMode.POINTS);
						} else {
							GL.gl.PushAttrib(AttribMask.LINE_BIT);
							GL.gl.LineWidth(lineWidth);
							GL.gl.Begin(GL.BeginMode.LINES);
						}
						while (true) {
							prim = primitives[i];
							for (int j = 0; j < 2; j++) {
								vertexIndex = prim.vertexIndex[j];	// 座標のインデックス
								
								if (vertexColor) {						// 頂点カラー
									if (prim.vertexColor == null) mat.ApplyMaterials(mat.Color);
									else mat.ApplyMaterials(prim.vertexColor[j]);
								}
								
								if (texture && prim.uv != null) {		// UV座標のインデックス
									GL.gl.TexCoord2(prim.uv[j]);
								}
								{
									GL.gl.Vertex3(vertexes[vertexIndex]);	// 座標
								}
							}
							if (i == n - 1 || primitives[i+1].material != mat) break;
							vertexCount = primitives[i+1].vertexIndex.GetLength(0);
							if (vertexCount != 2) break;
							++i;
						}
						GL.gl.End();
						// OpenGL does not accept PopAttrib between Begin and End, so both pops
						// follow End, undoing the two pushes in reverse order.
						GL.gl.PopAttrib();
						GL.gl.PopAttrib();
						break;
					// Single-vertex primitives become unlit points of pointSize, batched like the
					// other cases.
					case 1:
						GL.gl.PushAttrib(AttribMask.LIGHTING_BIT);
						GL.gl.Disable(EnableCapability.LIGHTING);
						GL.gl.PushAttrib(AttribMask.POINT_BIT);
						GL.gl.PointSize(pointSize);
						GL.gl.Begin(GL.BeginMode.POINTS);
						while (true) {
							prim = primitives[i];
							vertexIndex = prim.vertexIndex[0];	// 座標のインデックス
							if (vertexColor) {						// 頂点カラー
								if (prim.vertexColor == null) mat.ApplyMaterials(mat.Color);
								else mat.ApplyMaterials(prim.vertexColor[0]);
							}
							
							if (texture && prim.uv != null) {		// UV座標のインデックス
								GL.gl.TexCoord2(prim.uv[0]);
							}
							GL.gl.Vertex3(vertexes[vertexIndex]);	// 座標
							if (i == n - 1 || primitives[i+1].material != mat) break;
							vertexCount = primitives[i+1].vertexIndex.GetLength(0);
							if (vertexCount != 1) break;
							++i;
						}
						GL.gl.End();
						GL.gl.PopAttrib();
						GL.gl.PopAttrib();
						break;
				}
			}
		}
		
		/// <summary>
		/// マテリアルを指定しての描画
		/// </summary>
		/// <param name="material">マテリアル</param>
		public void DrawSmoothWithAMaterial(Material material) {
			// Draws every primitive with one given material; an empty mesh returns before any GL
			// call.
			if (primitives.Count == 0) return;
			
			int vertexCount, vertexIndex;
			bool texture = false, vertexColor = false;

			GL.gl.ShadeModel(GL.ShadingModel.SMOOTH);

			// Takes the texture and vertex-colour flags from the argument and applies it once
			// here, calling ApplyMaterials without the argument DrawSmooth passes.
			if (materials != null) {
				vertexColor = material.vertexColor;
				texture = material.texture != null ;
				material.ApplyMaterials();
			}
			Primitive prim;
			{
				int n1 = primitives.Count;
				for(int t = 0; t < n1; t++) {
					vertexCount = primitives[t].vertexIndex.GetLength(0);
					prim = primitives[t];
					switch (vertexCount) {
					case 4:
						GL.gl.Begin(GL.BeginMode.QUADS);
						while (true) {
							prim = primitives[t];
							for (int j = 0; j < 4; ++j) {
								vertexIndex = prim.vertexIndex[j];	// 座標のインデックス
								if (vertexColor) {						// 頂点カラー
									if (prim.vertexColor == null) material.ApplyMaterials(material.Color);
									else material.ApplyMaterials(prim.vertexColor[j]);
								}
								if (texture && prim.uv != null) {		// UV座標のインデックス
									GL.gl.TexCoord2(prim.uv[j]);
								}
								{
									if (prim.vertexNormal[j] == null) throw new Exception("頂点法線がnullです。 : primitive[" + t.ToString() + "]");
									GL.gl.Normal(prim.vertexNormal[j]);
									GL.gl.Vertex3(vertexes[vertexIndex]);	// 座標
								}
							}
							// Unlike DrawSmooth, batches ignore each primitive's own material and
							// continue while the vertex count stays the same.
							if (t == n1 - 1) break;
							vertexCount = primitives[t+1].vertexIndex.Length;
							if (vertexCount != 4) break;
							++t;
						}
						GL.gl.End();
						break;
					case 3:
						GL.gl.Begin(GL.BeginMode.TRIANGLES);
						while (true) {
							prim = primitives[t];
							for (int j = 0; j < 3; ++j) {
								vertexIndex = prim.vertexIndex[j];	// 座標のインデックス
								if (vertexColor) {						// 頂点カラー
									if (prim.vertexColor == null) material.ApplyMaterials(material.Color);
									else material.ApplyMaterials(prim.vertexColor[j]);
								}
								if (texture && prim.uv != null) {		// UV座標のインデックス
									GL.gl.TexCoord2(prim.uv[j]);
								}
								{
									if (prim.vertexNormal[j] == null) throw new Exception("頂点法線がnullです。 : primitive[" + t.ToString() + "]");
									GL.gl.Normal(prim.vertexNormal[j]);
									GL.gl.Vertex3(vertexes[vertexIndex]);	// 座標
								}
							}
							if (t == n1 - 1) break;
							vertexCount = primitives[t+1].vertexIndex.Length;
							if (vertexCount != 3) break;
							++t;
						}
						GL.gl.End();
						break;
					case 2:
						GL.gl.PushAttrib(AttribMask.LIGHTING_BIT);
						GL.gl.Disable(EnableCapability.LIGHTING);
						if (lineAsPoints) {
							GL.gl.PushAttrib(AttribMask.POINT_BIT);
							GL.gl.PointSize(pointSize);
							GL.gl.Begin(GL.BeginMode.POINTS);
						} else {
							GL.gl.PushAttrib(AttribMask.LINE_BIT);
							GL.gl.LineWidth(lineWidth);
							GL.gl.Begin(GL.BeginMode.LINES);
						}
						while (true) {
							prim = primitives[t];
							for (int j = 0; j < 2; ++j) {
								vertexIndex = prim.vertexIndex[j];	// 座標のインデックス
								if (vertexColor) {						// 頂点カラー
									if (prim.vertexColor == null) material.ApplyMaterials(material.Color);
									else material.ApplyMaterials(prim.vertexColor[j]);
								}
								if (texture && prim.uv != null) {		// UV座標のインデックス
									GL.gl.TexCoord2(prim.uv[j]);
								}
								{
									GL.gl.Vertex3(vertexes[vertexIndex]);	// 座標
								}
							}
							if (t == n1 - 1) break;
							vertexCount = primitives[t+1].vertexIndex.GetLength(0);
							if (vertexCount != 2) break;
							++t;
						}
						GL.gl.End();
						GL.gl.PopAttrib();
						GL.gl.PopAttrib();
						break;
					case 1:
						GL.gl.PushAttrib(AttribMask.LIGHTING_BIT);
						GL.gl.Disable(EnableCapability.LIGHTING);
						GL.gl.PushAttrib(AttribMask.POINT_BIT);
						GL.gl.PointSize(pointSize);
						GL.gl.Begin(GL.BeginMode.POINTS);
						while (true) {
							prim = primitives[t];
							vertexIndex = prim.vertexIndex[0];	// 座標のインデックス
							if (vertexColor) {						// 頂点カラー
								if (prim.vertexColor == null) material.ApplyMaterials(material.Color);
								else material.ApplyMaterials(prim.vertexColor[0]);
							}
							if (texture && prim.uv != null) {		// UV座標のインデックス
								GL.gl.TexCoord2(prim.uv[0]);
							}
							GL.gl.Vertex3(vertexes[vertexIndex]);	// 座標
							if (t == n1 - 1) break;
							vertexCount = primitives[t+1].vertexIndex.GetLength(0);
							if (vertexCount != 1) break;
							++t;
						}
						GL.gl.End();
						GL.gl.PopAttrib();
						GL.gl.PopAttrib();
						break;
					// Vertex counts outside 1 to 4 draw nothing.
					default: break;
					}
				}
			}
			return ;
		}
		
		/// <summary>
		/// Plainのときのメッシュの描画
		/// </summary>
		public void DrawFlat() {
			// Same traversal, batching and material switching as DrawSmooth, but each triangle or
			// quad sends one face normal before its corners, so all corners are lit with that
			// normal; faceNormal must be set by GenNormals.
			if (primitives.Count == 0) return;

			int vertexCount;
			bool texture = false;
			bool vertexColor = false;

			int vertexIndex;
			Primitive prim;
			Material mat = null;
			// The shade model is still set to SMOOTH and left so, which lets per-vertex colours
			// blend across a face while normals stay per face.
			GL.gl.ShadeModel(GL.ShadingModel.SMOOTH);

			// 最初の色を設定します
			mat = primitives[0].material;
			
			if(mat == null) {
				texture = false;
				vertexColor = false;
			}
			else {
				texture = (mat.texture != null);
				vertexColor = mat.vertexColor;
				mat.ApplyMaterials(true);
			}
			
			int n = primitives.Count;
			for (int i = 0; i < n; i++) {			// 描画の迴ｰ
				// 色を設定し直します
				if(primitives[i].material != mat) {	// もし、前の色と違う色なら…
					mat = primitives[i].material;
					if(mat == null) {
						texture = false;
						vertexColor = false;
					}
					else {
						texture = (mat.texture != null);
						vertexColor = mat.vertexColor;
						mat.ApplyMaterials(true);
					}
				} 

				// プリミティブの頂点数をとっておきます
				vertexCount = primitives[i].vertexIndex.GetLength(0);
				
				// 四角形・三角形・線分・頂点の描画
				switch (vertexCount) {
					case 4:
						GL.gl.Begin(GL.BeginMode.QUADS);
						while (true) {		// 描画
							prim = primitives[i];
							
							// A missing face normal throws with the primitive's index; GL keeps
							// this normal for all four Vertex3 calls that follow.
							if (prim.faceNormal == null) throw new Exception("面法線がnullです。 : primitive[" + i.ToString() + "]");
							GL.gl.Normal(prim.faceNormal);

							for (int j = 0; j < 4; j++) {
								vertexIndex = prim.vertexIndex[j];	// 座標のインデックス
								
								if (vertexColor) {						// 頂点カラー
									if (prim.vertexColor == null) mat.ApplyMaterials(mat.Color);
									else mat.ApplyMaterials(prim.vertexColor[j]);
								}
								
								if (texture && prim.uv != null) {		// UV座標のインデックス
									GL.gl.TexCoord2(prim.uv[j]);
								}
								{
									GL.gl.Vertex3(vertexes[vertexIndex]);	// 座標
								}
							}
							if (i == n - 1 || primitives[i+1].material != mat) break;
							vertexCount = primitives[i+1].vertexIndex.Length;
							if (vertexCount != 4) break;
							++i;
						}
						GL.gl.End();
						break;
					case 3:
						GL.gl.Begin(GL.BeginMode.TRIANGLES);
						while (true) {		// 描画
							prim = primitives[i];
							
							if (prim.faceNormal == null) throw new Exception("面法線がnullです。 : primitive[" + i.ToString() + "]");
							GL.gl.Normal(prim.faceNormal);

							for (int j = 0; j < 3; j++) {
								vertexIndex = prim.vertexIndex[j];	// 座標のインデックス

								if (vertexColor) {						// 頂点カラー
									if (prim.vertexColor == null) mat.ApplyMaterials(mat.Color);
									else mat.ApplyMaterials(prim.vertexColor[j]);
								}
								
								if (texture && prim.uv != null) {		// UV座標のインデックス
									GL.gl.TexCoord2(prim.uv[j]);
								}
								{
									GL.gl.Vertex3(vertexes[vertexIndex]);	// 座標
								}
							}
							if (i == n - 1 || primitives[i+1].material != mat) break;
							vertexCount = primitives[i+1].vertexIndex.Length;
							if (vertexCount != 3) break;
							++i;
						}
						GL.gl.End();
						break;
					case 2:
						GL.gl.PushAttrib(AttribMask.LIGHTING_BIT);
						GL.gl.Disable(EnableCapability.LIGHTING);
						if (lineAsPoints) {
							GL.gl.PushAttrib(AttribMask.POINT_BIT);
							GL.gl.PointSize(pointSize);
							GL.gl.Begin(GL.BeginMode.POINTS);
						} else {
							GL.gl.PushAttrib(AttribMask.LINE_BIT);
							GL.gl.LineWidth(lineWidth);
							GL.gl.Begin(GL.BeginMode.LINES);
						}
						while (true) {
							prim = primitives[i];
							for (int j = 0; j < 2; j++) {
								vertexIndex = prim.vertexIndex[j];	// 座標のインデックス
								
								if (vertexColor) {						// 頂点カラー
									if (prim.vertexColor == null) mat.ApplyMaterials(mat.Color);
									else mat.ApplyMaterials(prim.vertexColor[j]);
								}
								
								if (texture && prim.uv != null) {		// UV座標のインデックス
									GL.gl.TexCoord2(prim.uv[j]);
								}
								{
									GL.gl.Vertex3(vertexes[vertexIndex]);	// 座標
								}
							}
							if (i == n - 1 || primitives[i+1].material != mat) break;
							vertexCount = primitives[i+1].vertexIndex.GetLength(0);
							if (vertexCount != 2) break;
							++i;
						}
						GL.gl.End();
						GL.gl.PopAttrib();
						GL.gl.PopAttrib();
						break;
					case 1:
						GL.gl.PushAttrib(AttribMask.LIGHTING_BIT);
						GL.gl.Disable(EnableCapability.LIGHTING);
						GL.gl.PushAttrib(AttribMask.POINT_BIT);
						GL.gl.PointSize(pointSize);
						GL.gl.Begin(GL.BeginMode.POINTS);
						while (true) {
							prim = primitives[i];
							vertexIndex = prim.vertexIndex[0];	// 座標のインデックス
							if (vertexColor) {						// 頂点カラー
								if (prim.vertexColor == null) mat.ApplyMaterials(mat.Color);
								else mat.ApplyMaterials(prim.vertexColor[0]);
							}
							
							if (texture && prim.uv != null) {		// UV座標のインデックス
								GL.gl.TexCoord2(prim.uv[0]);
							}
							GL.gl.Vertex3(vertexes[vertexIndex]);	// 座標
							
							if (i == n - 1 || primitives[i+1].material != mat) break;
							vertexCount = primitives[i+1].vertexIndex.GetLength(0);
							if (vertexCount != 1) break;
							++i;
						}
						GL.gl.End();
						GL.gl.PopAttrib();
						GL.gl.PopAttrib();
						break;
				}
			}
		}
		
		/// <summary>
		/// PlainでMaterial指定での描画
		/// </summary>
		public void DrawFlatWithAMaterial(Material mat) {
			// Draws every primitive with the given material and its face normals; a null material
			// applies nothing and leaves textures and vertex colours off.
			if (primitives.Count == 0) return;
			
			int vertexCount, vertexIndex;
			bool texture = false, vertexColor = false;
			
			GL.gl.ShadeModel(GL.ShadingModel.SMOOTH);
			
			if (mat == null) {
				texture = false;
				vertexColor = false;
			} else {
				texture = (mat.texture != null);
				vertexColor = mat.vertexColor;
				mat.ApplyMaterials(true);
			}
			
			Primitive prim;
			{
				int n1 = primitives.Count;
				for (int i = 0; i < n1; i++) {
					vertexCount = primitives[i].vertexIndex.GetLength(0);
					switch (vertexCount) {
					case 4:
						GL.gl.Begin(GL.BeginMode.QUADS);
						while (true) {
							prim = primitives[i];
							if (prim.faceNormal == null) throw new Exception("面法線がnullです。 : primitive[" + i.ToString() + "]");
							GL.gl.Normal(prim.faceNormal);
							for (int j = 0; j < 4; j++) {
								vertexIndex = prim.vertexIndex[j];	// 座標のインデックス
								if (vertexColor) {						// 頂点カラー
									if (prim.vertexColor == null) mat.ApplyMaterials(mat.Color);
									else mat.ApplyMaterials(prim.vertexColor[j]);
								}
								if (texture && prim.uv != null) {		// UV座標のインデックス
									GL.gl.TexCoord2(prim.uv[j]);
								}
								{
									GL.gl.Vertex3(vertexes[vertexIndex]);	// 座標
								}
							}
							// Quad and triangle batches break on vertex count alone.
							if (i == n1 - 1) break;
							vertexCount = primitives[i+1].vertexIndex.Length;
							if (vertexCount != 4) break;
							++i;
						}
						GL.gl.End();
						break;
					case 3:
						GL.gl.Begin(GL.BeginMode.TRIANGLES);
						while (true) {
							prim = primitives[i];
							if (prim.faceNormal == null) throw new Exception("面法線がnullです。 : primitive[" + i.ToString() + "]");
							GL.gl.Normal(prim.faceNormal);
							for (int j = 0; j < 3; j++) {
								vertexIndex = prim.vertexIndex[j];	// 座標のインデックス
								if (vertexColor) {						// 頂点カラー
									if (prim.vertexColor == null) mat.ApplyMaterials(mat.Color);
									else mat.ApplyMaterials(prim.vertexColor[j]);
								}
								if (texture && prim.uv != null) {		// UV座標のインデックス
									GL.gl.TexCoord2(prim.uv[j]);
								}
								{
									GL.gl.Vertex3(vertexes[vertexIndex]);	// 座標
								}
							}
							if (i == n1 - 1) break;
							vertexCount = primitives[i+1].vertexIndex.Length;
							if (vertexCount != 3) break;
							++i;
						}
						GL.gl.End();
						break;
					case 2:
						GL.gl.PushAttrib(AttribMask.LIGHTING_BIT);
						GL.gl.Disable(EnableCapability.LIGHTING);
						if (lineAsPoints) {
							GL.gl.PushAttrib(AttribMask.POINT_BIT);
							GL.gl.PointSize(pointSize);
							GL.gl.Begin(GL.BeginMode.POINTS);
						} else {
							GL.gl.PushAttrib(AttribMask.LINE_BIT);
							GL.gl.LineWidth(lineWidth);
							GL.gl.Begin(GL.BeginMode.LINES);
						}
						while (true) {
							prim = primitives[i];
							for (int j = 0; j < 2; j++) {
								vertexIndex = prim.vertexIndex[j];	// 座標のインデックス
								if (vertexColor) {						// 頂点カラー
									if (prim.vertexColor == null) mat.ApplyMaterials(mat.Color);
									else mat.ApplyMaterials(prim.vertexColor[j]);
								}
								if (texture && prim.uv != null) {		// UV座標のインデックス
									GL.gl.TexCoord2(prim.uv[j]);
								}
								{
									GL.gl.Vertex3(vertexes[vertexIndex]);	// 座標
								}
							}
							// Line and point batches also stop when the next primitive's own
							// material is not the given one, so unless those primitives carry that
							// material each gets its own Begin/End pair.
							if (i == n1 - 1 || primitives[i+1].material != mat) break;
							vertexCount = primitives[i+1].vertexIndex.GetLength(0);
							if (vertexCount != 2) break;
							++i;
						}
						GL.gl.End();
						GL.gl.PopAttrib();
						GL.gl.PopAttrib();
						break;
					case 1:
						GL.gl.PushAttrib(AttribMask.LIGHTING_BIT);
						GL.gl.Disable(EnableCapability.LIGHTING);
						GL.gl.PushAttrib(AttribMask.POINT_BIT);
						GL.gl.PointSize(pointSize);
						GL.gl.Begin(GL.BeginMode.POINTS);
						while (true) {
							prim = primitives[i];
							vertexIndex = prim.vertexIndex[0];	// 座標のインデックス
							if (vertexColor) {						// 頂点カラー
								if (prim.vertexColor == null) mat.ApplyMaterials(mat.Color);
								else mat.ApplyMaterials(prim.vertexColor[0]);
							}
							if (texture && prim.uv != null) {		// UV座標のインデックス
								GL.gl.TexCoord2(prim.uv[0]);
							}
							GL.gl.Vertex3(vertexes[vertexIndex]);	// 座標

							if (i == n1 - 1 || primitives[i+1].material != mat) break;
							vertexCount = primitives[i+1].vertexIndex.GetLength(0);
							if (vertexCount != 1) break;
							++i;
						}
						GL.gl.End();
						GL.gl.PopAttrib();
						GL.gl.PopAttrib();
						break;
					}
				}
			}
			return ;
		}

		/// <summary>
		/// 頂点の描画
		/// </summary>
		public void DrawVertexes() {
			// Makes line primitives draw as points in the shared draw paths; reset to false at the
			// end.
			lineAsPoints = true;
			
			// Saves point, polygon and lighting state so the changes below are undone by the
			// single PopAttrib.
			GL.gl.PushAttrib(AttribMask.POINT_BIT | AttribMask.POLYGON_BIT | AttribMask.LIGHTING_BIT);
			if (vertexPointsLighting) {
				GL.gl.Enable(EnableCapability.LIGHTING);
			}
			else {
				GL.gl.Disable(EnableCapability.LIGHTING);
			}
			
			// With back faces culled, corners of faces turned away from the viewer are not drawn
			// as points.
			if (hiddenByFaces) {
				GL.gl.Enable(EnableCapability.CULL_FACE);
				GL.gl.CullFace(CullFaceMode.BACK);
			} else {
				GL.gl.Disable(EnableCapability.CULL_FACE);
			}
			// Polygon mode POINT makes the face paths rasterize only the corners of triangles and
			// quads at vertexPointSize; point and line primitives set pointSize inside their own
			// push instead.
			GL.gl.PolygonMode(GL.PolygonFace.FRONT_AND_BACK, GL.PolygonMode.POINT);
			GL.gl.PointSize(vertexPointSize);
			
			// Follows the same smooth or flat path as the faces, with either each primitive's
			// material or vertexMaterial.
			if (shadingModel == GL.ShadingModel.SMOOTH) {
				if (vertexPointsUseFaceMaterial) {
					DrawSmooth();
				}
				else {
					DrawSmoothWithAMaterial(vertexMaterial);
				}
			}
			else {
				if (vertexPointsUseFaceMaterial) {
					DrawFlat();
				}
				else {
					DrawFlatWithAMaterial(vertexMaterial);
				}
			}
			
			GL.gl.PopAttrib();
			lineAsPoints = false;
		}

		/// <summary>
		/// 頂点の法線の描画
		/// </summary>
		public void DrawVertexNormals() {
			// Draws one unlit segment per triangle or quad corner, from the vertex along its
			// corner normal scaled by vertexNormalLength, so a vertex shared by several faces gets
			// one segment per face. Example: vertex (1,0,0), normal (0,1,0) and length 2 give a
			// segment to (1,2,0).
			GL.gl.PushAttrib(AttribMask.LIGHTING_BIT);
			GL.gl.Disable(EnableCapability.LIGHTING);
			GL.gl.PushAttrib(AttribMask.LINE_BIT);
			GL.gl.LineWidth(vertexNormalWidth);
			
			vertexNormalMaterial.ApplyMaterials();
			
			GL.gl.Begin(GL.BeginMode.LINES);
			{
				float[] v, n;
				Primitive prim;
				
				for (int i = 0; i < primitives.Count; i++) {
					prim = primitives[i];
					// Only triangles and quads are read, and their vertexNormal must already
					// exist.
					if(prim.vertexIndex.Length >= 3) {
						for (int j = 0; j < prim.vertexNormal.Length; j++) {
							v = vertexes[prim.vertexIndex[j]];
							n = prim.vertexNormal[j];
							GL.gl.Vertex3(v);
							GL.gl.Vertex3(v[0] + n[0] * vertexNormalLength, v[1] + n[1] * vertexNormalLength, v[2] + n[2] * vertexNormalLength);
						}
					}
				}
			}
			GL.gl.End();
			GL.gl.PopAttrib();
			GL.gl.PopAttrib();
		}

		/// <summary>
		/// 面の法線の描画
		/// </summary>
		public void DrawFaceNormals() {
			// Draws for each primitive one segment from the point Vector.GetAverage returns for
			// its corners, along faceNormal times faceNormalLength, each segment in its own
			// Begin/End.
			if (primitives != null && primitives.Count > 0) {
				int vertCount;
				Primitive prim = null;
				// Points and lines do not reset this, so they reuse the previous primitive's
				// point, or zeros when none came before; GenNormals gives them a zero face normal,
				// which makes their segment zero length.
				float[] vAve = new float[3];
				
				// Applied before the attribute pushes, so the pops at the end do not undo it.
				faceNormalMaterial.ApplyMaterials(false);

				GL.gl.PushAttrib(AttribMask.LIGHTING_BIT);
				GL.gl.Disable(EnableCapability.LIGHTING);
				GL.gl.PushAttrib(AttribMask.LINE_BIT);

				GL.gl.LineWidth(faceNormalWidth);
				
				for (int i = primitives.Count, j = 0; j < i; j++) {
					prim = primitives[j];
					vertCount = prim.vertexIndex.GetLength(0);
					
					if (vertCount == 4) {
						float[][] vm = new float[4][];
						
						vm[0] = vertexes[prim.vertexIndex[0]];
						vm[1] = vertexes[prim.vertexIndex[1]];
						vm[2] = vertexes[prim.vertexIndex[2]];
						vm[3] = vertexes[prim.vertexIndex[3]];

						vAve = Vector.GetAverage(vm);
					}
					else if (vertCount == 3) {
						float[][] vm = new float[3][];
						
						vm[0] = vertexes[prim.vertexIndex[0]];
						vm[1] = vertexes[prim.vertexIndex[1]];
						vm[2] = vertexes[prim.vertexIndex[2]];
						
						vAve = Vector.GetAverage(vm);
					}

					GL.gl.Begin(GL.BeginMode.LINES);
					GL.gl.Vertex3(vAve);
					GL.gl.Vertex3(vAve[0] + prim.faceNormal[0] * faceNormalLength,
					              vAve[1] + prim.faceNormal[1] * faceNormalLength,
					              vAve[2] + prim.faceNormal[2] * faceNormalLength);
					GL.gl.End();
				}
				
				GL.gl.PopAttrib();
				GL.gl.PopAttrib();
			}
		}

		
		/// <summary>
		/// ワイヤーフレームの描画
		/// </summary>
		public void DrawWireFrame() {
			// Pushes the line, lighting and polygon groups one by one; the three pops at the end
			// restore them in reverse.
			GL.gl.PushAttrib(AttribMask.LINE_BIT);
			GL.gl.PushAttrib(AttribMask.LIGHTING_BIT);
			GL.gl.PushAttrib(AttribMask.POLYGON_BIT);
			if (wireframeLighting) {
				GL.gl.Enable(EnableCapability.LIGHTING);
			}
			else {
				GL.gl.Disable(EnableCapability.LIGHTING);
			}
			
			// Culling hides the edges of faces turned away from the viewer when hiddenByFaces is
			// set; otherwise every edge shows.
			if (hiddenByFaces) {
				GL.gl.Enable(EnableCapability.CULL_FACE);
				GL.gl.CullFace(CullFaceMode.BACK);
			}
			else {
				GL.gl.Disable(EnableCapability.CULL_FACE);
			}
			GL.gl.LineWidth(wireframeLineWidth);
			// Polygon mode LINE makes the ordinary face paths draw only outlines, so the wireframe
			// reuses DrawSmooth, DrawFlat or their single-material forms.
			GL.gl.PolygonMode(GL.PolygonFace.FRONT_AND_BACK, GL.PolygonMode.LINE);
			
			if (shadingModel == GL.ShadingModel.SMOOTH) {
				if (wireframeUseFaceMaterial) {
					DrawSmooth();
				}
				else {
					DrawSmoothWithAMaterial(wireframeMaterial);
				}
			}
			else {
				if (wireframeUseFaceMaterial) {
					DrawFlat();
				}
				else {
					DrawFlatWithAMaterial(wireframeMaterial);
				}
			}
			
			GL.gl.PopAttrib();
			GL.gl.PopAttrib();
			GL.gl.PopAttrib();
		}
		
		/// <summary>
		/// SmoothMode時のワイヤーフレームの描画
		/// </summary>
		public void DrawSmoothWireframeWithLines() {
			// Draws triangle and quad edges as explicit line pairs in wireframeMaterial, each end
			// carrying its corner normal, without changing the polygon mode.
			if (primitives != null && primitives.Count > 0) {
				GL.gl.ShadeModel(GL.ShadingModel.SMOOTH);
				
				wireframeMaterial.ApplyMaterials();
				
				int vertCount, vertIndex;
				
				{
					int n = primitives.Count;
					for (int i = 0; i < n; i++) {
						vertCount = primitives[i].vertexIndex.Length;
						switch (vertCount) {
						// Triangles and quads share one LINES batch because both produce plain
						// segments.
						case 3:
						case 4:
							GL.gl.Begin(GL.BeginMode.LINES);
							while (true) {
								{
									// Emits edges from corner j to j+1, then the closing edge from
									// the last corner to the first; a quad gives 0-1, 1-2, 2-3,
									// 3-0, eight vertices.
									for (int j = 0; j < vertCount - 1; j++) {
										vertIndex = primitives[i].vertexIndex[j];
										GL.gl.Normal(primitives[i].vertexNormal[j]);
										GL.gl.Vertex3(vertexes[vertIndex]);
										vertIndex = primitives[i].vertexIndex[j + 1];
										GL.gl.Normal(primitives[i].vertexNormal[j + 1]);
										GL.gl.Vertex3(vertexes[vertIndex]);
									}
									int j1 = vertCount - 1;
									vertIndex = primitives[i].vertexIndex[j1];
									GL.gl.Normal(primitives[i].vertexNormal[j1]);
									GL.gl.Vertex3(vertexes[vertIndex]);
									vertIndex = primitives[i].vertexIndex[0];
									GL.gl.Normal(primitives[i].vertexNormal[0]);
									GL.gl.Vertex3(vertexes[vertIndex]);
								}
								if (i >= n - 1) break;
								vertCount = primitives[i + 1].vertexIndex.Length;
								if (vertCount != 4 && vertCount != 3) break;
								++i;
								// Refreshes the count for the newly current primitive so a
								// triangle after a quad is drawn with three edges.
								vertCount = primitives[i].vertexIndex.Length;
							}
							GL.gl.End();
							break;
						case 2:
							GL.gl.PushAttrib(AttribMask.LIGHTING_BIT);
							GL.gl.Disable(EnableCapability.LIGHTING);
							GL.gl.PushAttrib(AttribMask.LINE_BIT);
							GL.gl.LineWidth(lineWidth);
							GL.gl.Begin(GL.BeginMode.LINES);
							while (true) {
								{
									for (int j = 0; j < 2; j++) {
										vertIndex = primitives[i].vertexIndex[j];
										GL.gl.Vertex3(vertexes[vertIndex]);
									}
								}
								if (i >= n - 1) break;
								vertCount = primitives[i + 1].vertexIndex.GetLength(0);
								if (vertCount != 2) break;
								++i;
							}
							GL.gl.End();
							GL.gl.PopAttrib();
							GL.gl.PopAttrib();
							break;
						case 1:
							GL.gl.PushAttrib(AttribMask.LIGHTING_BIT);
							GL.gl.Disable(EnableCapability.LIGHTING);
							GL.gl.PushAttrib(AttribMask.POINT_BIT);
							GL.gl.PointSize(pointSize);
							GL.gl.Begin(GL.BeginMode.POINTS);
							while (true) {
								vertIndex = primitives[i].vertexIndex[0];
								GL.gl.Vertex3(vertexes[vertIndex]);
								if (i >= n - 1) break;
								vertCount = primitives[i + 1].vertexIndex.GetLength(0);
								if (vertCount != 1) break;
								++i;
							}
							GL.gl.End();
							GL.gl.PopAttrib();
							GL.gl.PopAttrib();
							break;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// FlatMode時のワイヤーフレームの描画
		/// </summary>
		public void DrawFlatWireframeWithLines() {
			// Same edges using the face normal: GL keeps the current normal, so setting it before
			// the first vertex and again before the closing one gives every edge vertex the face
			// normal.
			if (primitives != null && primitives.Count > 0) {
				GL.gl.ShadeModel(GL.ShadingModel.SMOOTH);
				
				wireframeMaterial.ApplyMaterials();
				
				int vertCount, vertIndex;
				
				{
					int n = primitives.Count;
					for (int i = 0; i < n; i++) {
						vertCount = primitives[i].vertexIndex.Length;
						switch (vertCount) {
						case 3:
						case 4:
							GL.gl.Begin(GL.BeginMode.LINES);
							while (true) {
								GL.gl.Normal(primitives[i].faceNormal);
								{
									for (int j = 0; j < vertCount - 1; j++) {
										vertIndex = primitives[i].vertexIndex[j];
										GL.gl.Vertex3(vertexes[vertIndex]);
										vertIndex = primitives[i].vertexIndex[j + 1];
										GL.gl.Vertex3(vertexes[vertIndex]);
									}
									int j1 = vertCount - 1;
									vertIndex = primitives[i].vertexIndex[j1];
									GL.gl.Vertex3(vertexes[vertIndex]);
									vertIndex = primitives[i].vertexIndex[0];
									GL.gl.Normal(primitives[i].faceNormal);
									GL.gl.Vertex3(vertexes[vertIndex]);
								}
								if (i >= n - 1) break;
								vertCount = primitives[i + 1].vertexIndex.Length;
								if (vertCount != 4 && vertCount != 3) break;
								++i;
								vertCount = primitives[i].vertexIndex.Length;
							}
							GL.gl.End();
							break;
						case 2:
							GL.gl.PushAttrib(AttribMask.LIGHTING_BIT);
							GL.gl.Disable(EnableCapability.LIGHTING);
							GL.gl.PushAttrib(AttribMask.LINE_BIT);
							GL.gl.LineWidth(lineWidth);
							GL.gl.Begin(GL.BeginMode.LINES);
							while (true) {
								{
									for (int j = 0; j < 2; j++) {
										vertIndex = primitives[i].vertexIndex[j];
										GL.gl.Vertex3(vertexes[vertIndex]);
									}
								}
								if (i >= n - 1) break;
								vertCount = primitives[i + 1].vertexIndex.GetLength(0);
								if (vertCount != 2) break;
								++i;
							}
							GL.gl.End();
							GL.gl.PopAttrib();
							GL.gl.PopAttrib();
							break;
						case 1:
							GL.gl.PushAttrib(AttribMask.LIGHTING_BIT);
							GL.gl.Disable(EnableCapability.LIGHTING);
							GL.gl.PushAttrib(AttribMask.POINT_BIT);
							GL.gl.PointSize(pointSize);
							GL.gl.Begin(GL.BeginMode.POINTS);
							while (true) {
								vertIndex = primitives[i].vertexIndex[0];
								GL.gl.Vertex3(vertexes[vertIndex]);
								if (i >= n - 1) break;
								vertCount = primitives[i + 1].vertexIndex.GetLength(0);
								if (vertCount != 1) break;
								++i;
							}
							GL.gl.End();
							GL.gl.PopAttrib();
							GL.gl.PopAttrib();
							break;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// すべて表示する
		/// </summary>
		public void Draw() {
			// Faces, or their depth-only substitute, are drawn before the overlays so the overlays
			// are depth-tested against them.
			if (showFaces) {
				// Polygon offset is enabled only around the face pass and disabled right after it,
				// without an attribute push.
				if (showWireFrame || showVertexPoints) {
					GL.gl.Enable(EnableCapability.POLYGON_OFFSET_FILL);
					GL.gl.PolygonOffset(polygonOffsetFactor, polygonOffsetUnits);
				}

				if (shadingModel == GL.ShadingModel.SMOOTH) {
					DrawSmooth();
				}
				else {
					DrawFlat();
				}

				if (showWireFrame || showVertexPoints) {
					GL.gl.Disable(EnableCapability.POLYGON_OFFSET_FILL);
				}
			}
			else if (hiddenByFaces) {
				// 面の描画
				if (showWireFrame || showVertexPoints || showVertexNormals || showFaceNormals) {
					// With faces hidden but overlays requested, writes the faces to the depth
					// buffer only: colour writes masked off, lighting off, back faces culled and
					// front faces filled, so wireframe and points behind the surface fail the
					// depth test; COLOR_BUFFER_BIT in the push restores the colour mask afterward.
					GL.gl.PushAttrib(AttribMask.POLYGON_BIT | AttribMask.LIGHTING_BIT | AttribMask.COLOR_BUFFER_BIT);
					
					if (showWireFrame || showVertexPoints) {
						GL.gl.Enable(EnableCapability.POLYGON_OFFSET_FILL);
						GL.gl.PolygonOffset(polygonOffsetFactor, polygonOffsetUnits);
					}

					GL.gl.Disable(EnableCapability.LIGHTING);
					GL.gl.Enable(EnableCapability.CULL_FACE);
					GL.gl.CullFace(CullFaceMode.BACK);
					GL.gl.PolygonMode(GL.PolygonFace.FRONT, GL.PolygonMode.FILL);
					GL.gl.ColorMask(false, false, false, false);
					
					DrawFlatWithAMaterial(clearMaterial);

					if (showWireFrame || showVertexPoints) {
						GL.gl.Disable(EnableCapability.POLYGON_OFFSET_FILL);
					}
					
					GL.gl.PopAttrib();
				}
			}
			
			// Overlays follow in fixed order: wireframe, vertex points, vertex normals, face
			// normals; the face pass is offset only when a wireframe or points are shown.
			if (showWireFrame) {
				DrawWireFrame();
			}
			
			if (showVertexPoints) {
				DrawVertexes();
			}
			
			if (showVertexNormals) {
				DrawVertexNormals();
			}
			
			if (showFaceNormals) {
				DrawFaceNormals();
			}
		}
		
		/// <summary>
		/// ラインを点として描画するかのフラグ
		/// （LINES以下のプリミティブを表示する場合の共通色設定で使用されます）
		/// </summary>
		private bool lineAsPoints = false;

		/// <summary>
		/// メッシュ全体が入るバウンディングボックスを取得する
		/// </summary>
		/// <returns>バウンディングボックスの配列 [x_max, x_min, y_max, y_min, z_max, z_min]</returns>
		public float[] GetBoundingBox() {
			// Result order is x max, x min, y max, y min, z max, z min. Maxima start at
			// float.MinValue and minima at float.MaxValue, so an empty vertex list returns that
			// inverted box. Example: vertices (1,2,3) and (-1,0,5) give [1,-1,2,0,5,3].
			float[] result = new float[6];
			// A null list returns six zeros.
			if (vertexes == null) return result;
			result[0] = result[2] = result[4] = System.Single.MinValue;
			result[1] = result[3] = result[5] = System.Single.MaxValue;
			for (int i = 0; i < vertexes.Count; i++) {
				if (vertexes[i][0] > result[0]) result[0] = vertexes[i][0];
				if (vertexes[i][0] < result[1]) result[1] = vertexes[i][0];
				if (vertexes[i][1] > result[2]) result[2] = vertexes[i][1];
				if (vertexes[i][1] < result[3]) result[3] = vertexes[i][1];
				if (vertexes[i][2] > result[4]) result[4] = vertexes[i][2];
				if (vertexes[i][2] < result[5]) result[5] = vertexes[i][2];
			}
			return result;
		}

		/// <summary>
		/// クローンを作成します
		/// </summary>
		/// <returns>クローン</returns>
		public object Clone() {
			// Starts from a member-wise copy so every flag and number carries over, then replaces
			// the three lists with the results of ArrayCloner.CloneCloneable.
			Mesh r = (Mesh)this.MemberwiseClone();
			
			r.vertexes = ArrayCloner.CloneCloneable(this.vertexes);
			r.primitives = ArrayCloner.CloneCloneable(this.primitives);
			r.materials = ArrayCloner.CloneCloneable(this.materials);
			
			int mIndex;
			int n = r.primitives.Count;
			// Relinks by position: each primitive's material is found in the original Materials
			// and the clone's primitive gets the material at the same index of the cloned list. A
			// material not in Materials, including null unless null was put into the list, throws.
			for (int i = 0; i < n; i++) {
				mIndex = materials.IndexOf(primitives[i].material);
				if (mIndex < 0) throw new Exception(i.ToString() + "番目のプリミティブが、メッシュが持っていないマテリアルを参照しています。\r\nマテリアルは、メッシュが保持していなければなりません。");
				r.primitives[i].material = r.materials[mIndex];
			}
			
			// The overlay materials get their own Material.Clone results instead of the references
			// the member-wise copy shares with this mesh.
			r.faceNormalMaterial = (Material)this.faceNormalMaterial.Clone();
			r.vertexNormalMaterial = (Material)this.vertexNormalMaterial.Clone();
			r.vertexMaterial = (Material)this.vertexMaterial.Clone();
			r.wireframeMaterial = (Material)this.wireframeMaterial.Clone();
			
			return r;
		}

		/// <summary>
		/// クローンを作成します
		/// </summary>
		/// <param name="cloneMaterials">trueならマテリアルも別にクローンを作成します</param>
		/// <returns>クローン</returns>
		public object Clone(bool cloneMaterials) {
			// Vertices and primitives are handled as in Clone().
			Mesh r = (Mesh)this.MemberwiseClone();
			
			r.vertexes = ArrayCloner.CloneCloneable(this.vertexes);
			r.primitives = ArrayCloner.CloneCloneable(this.primitives);

			int mIndex;
			
			if(cloneMaterials) {
				// With true, behaves like Clone(), including the throw for a material missing from
				// Materials.
				r.materials = ArrayCloner.CloneCloneable(this.materials);
				int n = r.primitives.Count;
				for (int i = 0; i < n; i++) {
					mIndex = materials.IndexOf(primitives[i].material);
					if (mIndex < 0) throw new Exception(i.ToString() + "番目のプリミティブが、メッシュが持っていないマテリアルを参照しています。\r\nマテリアルは、メッシュが保持していなければなりません。");
					r.primitives[i].material = r.materials[mIndex];
				}
			}
			else {
				// With false, Materials becomes a new list of the same material references, and no
				// relinking or membership check runs, so an unlisted or null material does not
				// throw.
				r.materials = new List<Material>(this.materials);
			}
			
			r.faceNormalMaterial = (Material)this.faceNormalMaterial.Clone();
			r.vertexNormalMaterial = (Material)this.vertexNormalMaterial.Clone();
			r.vertexMaterial = (Material)this.vertexMaterial.Clone();
			r.wireframeMaterial = (Material)this.wireframeMaterial.Clone();
			
			return r;
		}
	}
}
