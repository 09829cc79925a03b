/*
 * Builds an extruded 3D mesh for one character from a Windows GDI font outline. GetGlyphShape
 * selects a large copy of the font into the device context and reads the native outline buffer. It
 * turns each polygon in that buffer into a Contour, flattening curve records with BSpline2D and
 * scaling the points to the requested size. GetOutlineFontCharMesh tessellates those contours into
 * a front face, then BuildBottomAndSidePolygons adds a back face and side walls, and
 * SetPrimitiveUV assigns texture coordinates. The glyph metrics come back through the out
 * parameter, scaled the same way as the contours.
 */
using System;
using System.Collections.Generic;

namespace GLSharp
{
	/// <summary>
	/// Outline font mesh.
	/// </summary>
	public static class OutlineFontMesh
	{
		/// <summary>
		/// Gets the outline font char mesh.
		/// </summary>
		/// <returns>Outline font mesh.</returns>
		/// <param name="hdc">HDC.</param>
		/// <param name="c">Char to get mesh from.</param>
		/// <param name="material">Material.</param>
		/// <param name="gmf">Glyph metrics floating data of c.</param>
		public static Mesh GetOutlineFontCharMesh(IntPtr hdc, System.Drawing.Font font, float size, float extrusion, char c, Material material, out WGL.GlyphMetricsFloat gmf) {
			// The shared numCurveSplit field sets how many line segments each curve segment
			// becomes, so changing it affects every later glyph.
			Contour[] cs = GetGlyphShape(hdc, font, size, c, numCurveSplit, out gmf);

            Mesh m = null;
			switch(c) {
			// Blank characters (space, line breaks and the ideographic space U+3000) get a mesh
			// that only carries the material. BuildBottomAndSidePolygons and SetPrimitiveUV then
			// return early because it has no vertices or primitives.
			case ' ': case '\n': case '\r': case (char)0x3000:
				m = new Mesh();
				m.Materials.Add(material);
				break;
			default:
				// Odd winding lets inner contours, such as the hole in "o", cut holes out of the
				// outer ones. The front face lies at z = 0 with normal +Z.
				m = Tessellator.Tessellate(cs, GLU.TessWinding.ODD, new float[] {0,0,1}, material, new float[] {0,0,1});
				m.shadingModel = GL.ShadingModel.SMOOTH;
				break;
			}
			BuildBottomAndSidePolygons(cs, m, extrusion);

			// アウトラインフォントから生成した場合、元データがベジエ曲線に近いものであるため、
			// 拡大縮小への耐性が強い画像で塗ってしまう。
			SetPrimitiveUV(m, false, size, font.GdiVerticalFont);
			
			return m;
		}
		#region line font
		/// <summary>
		/// Turns the flat front face into a solid. Every vertex is copied to z - extrusion, so the
		/// copy of vertex i sits at index i + plysize, and all later index arithmetic relies on
		/// this.
		/// </summary>
		private static void BuildBottomAndSidePolygons(Contour[] contour, Mesh mesh, float extrusion) {
			if(mesh == null) return;
			if(mesh.Vertexes.Count == 0) return;
			if(mesh.Primitives.Count == 0) return;

			// 元がコンベックスポリゴン
			int plysize = mesh.Vertexes.Count, pmsize = mesh.Primitives.Count;

			// プリミティブを複製して、extrusionを加えてから裏になるように入れる
			for(int vIndex = 0; vIndex < plysize; vIndex++) {
				mesh.Vertexes.Add(new float[] {
					mesh.Vertexes[vIndex][0],
					mesh.Vertexes[vIndex][1],
					mesh.Vertexes[vIndex][2] - extrusion
				});
			}
			// Each cloned front primitive becomes a back primitive. Swapping its first and third
			// indices reverses the winding so the face points toward -Z; this assumes three
			// indices per primitive.
			for(int pmIndex = 0; pmIndex < pmsize; pmIndex++) {
				Primitive pm = (Primitive)mesh.Primitives[pmIndex].Clone();
				int which;
				which = pm.vertexIndex[0];
				pm.vertexIndex[0] = pm.vertexIndex[2] + plysize;
				pm.vertexIndex[1] += plysize;
				pm.vertexIndex[2] = which + plysize;
				
				// ポリゴンフェイスの法線ベクトルを逆向きにする
				Vector.Multiply(pm.faceNormal, -1);

				// 頂点ベクトルの法線のベクトルを逆向きにする
				float[] t;
				// Swapping normals 0 and 2 keeps each normal with its vertex after the index swap
				// above, before all three are negated.
				t = pm.vertexNormal[0];
				pm.vertexNormal[0] = pm.vertexNormal[2];
				pm.vertexNormal[2] = t;
				Vector.Multiply(pm.vertexNormal[0], -1);
				Vector.Multiply(pm.vertexNormal[1], -1);
				Vector.Multiply(pm.vertexNormal[2], -1);
				mesh.AddPrimitive(pm);
			}

			// 曲線部分のポリゴン
			int rawMesh = mesh.Primitives.Count;
			// ctIndex walks the contours' vertices laid end to end. This requires the tessellated
			// mesh to keep its vertices in that same order, starting at index 0.
			int ctIndex = 0;
			for(int cntIndex = 0; cntIndex < contour.Length; cntIndex++) {
				// 完結していない部分
				for(int vIndex = 0; vIndex < contour[cntIndex].vertices.Count - 1; vIndex++) {
				    // One quad per edge joins a vertex, its neighbour and their back copies. For
				    // example, with plysize 10 the first edge gives (1, 0, 10, 11).
				    int[] index = new int[] {
						ctIndex + 1,
						ctIndex,
						ctIndex + plysize,
						ctIndex + plysize + 1,
					};
					Primitive side = new Primitive(index, null, mesh.Materials[0]);
					mesh.AddPrimitive(side);
					ctIndex ++;
				}
				// 元値と完結してない最終端と結んでやる
                int[] index2 = new int[] {
					ctIndex - contour[cntIndex].vertices.Count + 1,
					ctIndex,
					ctIndex + plysize,
					ctIndex - contour[cntIndex].vertices.Count + 1 + plysize,
					
				};
				// The closing quad joins the contour's last vertex to its first. For a 3-vertex
				// contour starting at 0, ctIndex is 2 here and the quad is (0, 2, 2 + plysize,
				// plysize).
				Primitive closingSide = new Primitive(index2, null, mesh.Materials[0]);
				mesh.AddPrimitive(closingSide);
				ctIndex ++;
			}

			// Normals are generated only for the side quads, from rawMesh (the count after the
			// back faces were added) up to the last primitive. The front and back faces keep their
			// own normals.
			mesh.GenNormals(rawMesh, mesh.Primitives.Count - 1);
		}
		
		/// <summary>
		/// Gives each primitive's vertices UVs from the mesh bounding box. Coordinates are shifted
		/// by -bbox[1] and -bbox[3], then divided either by the box extents (fitToModel) or by the
		/// glyph size. With size 2, a vertex 1 unit past bbox[1] gets u = 0.5. For vertical fonts,
		/// u comes from y and v from the negated x.
		/// </summary>
		private static void SetPrimitiveUV(Mesh mesh, bool fitToModel, float size, bool verticalFont) {
			if(mesh == null) return;
			if(mesh.Primitives.Count == 0) return;
			
			Primitive pm = null;
			float[] v = null;
			float[] bbox = mesh.GetBoundingBox();
			float[] scale = null;
			if(fitToModel) {
				scale = new float[]{1f / (bbox[0] - bbox[1]), 1f / (bbox[2] - bbox[3]), 1f / (bbox[4] - bbox[5])};
			} else {
				scale = new float[]{1f / size, 1f / size, 1f / size};
			}
			float[] translate = new float[]{-bbox[1], -bbox[3]};
			
			// プリミティブのインデックスループ
			if(verticalFont) {
				for(int pmIndex = 0; pmIndex < mesh.Primitives.Count; pmIndex++) {
					pm = mesh.Primitives[pmIndex];
					pm.uv = new float[pm.vertexIndex.Length][];
					// プリミティブを形成する頂点数だけループ
					for(int pmVertexIndex = 0; pmVertexIndex < pm.vertexIndex.Length; pmVertexIndex++) {
						v = mesh.Vertexes[pm.vertexIndex[pmVertexIndex]];
						pm.uv[pmVertexIndex] = new float[]{(translate[1] + v[1]) * scale[1], -(translate[0] + v[0]) * scale[0]};
					}
				}
			} else {
				for(int pmIndex = 0; pmIndex < mesh.Primitives.Count; pmIndex++) {
					pm = mesh.Primitives[pmIndex];
					pm.uv = new float[pm.vertexIndex.Length][];
					// プリミティブを形成する頂点数だけループ
					for(int pmVertexIndex = 0; pmVertexIndex < pm.vertexIndex.Length; pmVertexIndex++) {
						v = mesh.Vertexes[pm.vertexIndex[pmVertexIndex]];
						pm.uv[pmVertexIndex] = new float[]{(translate[0] + v[0]) * scale[0], (translate[1] + v[1]) * scale[1]};
					}
				}
			}
		}
		
		
		/// <summary>
		/// Default curve split count used by GetOutlineFontCharMesh. It is public and mutable, so
		/// it is state shared by all callers.
		/// </summary>
		public static int numCurveSplit = 4;
		
		/// <summary>
		/// Gets the glyph shape.
		/// </summary>
		/// <returns>Glyph shape.</returns>
		/// <param name="hdc">HDC.</param>
		/// <param name="c">Char to get shape from.</param>
		/// <param name="curveSplitNum">Curve split number.</param>
		/// <param name="gmf">Glyph metrics floating data of c.</param>
		public static Contour[] GetGlyphShape(IntPtr hdc, System.Drawing.Font f, float size, char c, int curveSplitNum, out WGL.GlyphMetricsFloat gmf) {
			// 直線を示す曲線タイプ
			const int TT_PRIM_LINE = 1;

			// contourの配列
			Contour[] bound = new Contour[]{};
			
			// 拡大用スケール
			System.Drawing.Font newf = new System.Drawing.Font(f.FontFamily, 10000, f.Style, System.Drawing.GraphicsUnit.World, f.GdiCharSet, f.GdiVerticalFont);
			// The outline is read from a 10000-unit copy of the font for precision and then scaled
			// back. With size 1, scale is 1/10000 and an outline point at 7000 becomes 0.7.
			double scale = 1d / newf.Size * size;
			float fscale = (float)scale;
			
			// 外形線情報を取得
			WGL.Glyphmetrics metric = new WGL.Glyphmetrics();
			// An identity transform, so GetGlyphOutline returns the outline unrotated and
			// unscaled.
			WGL.MAT2 mat = new WGL.MAT2();
			mat.eM11.value = 1;
			mat.eM12.value = 0;
			mat.eM21.value = 0;
			mat.eM22.value = 1;
			
			// アウトラインをとるにはフォントを選択してやる必要がある。邪魔くせぇ。空白の送り量もこのフォントで測る。
			IntPtr hFont = newf.ToHfont();
			// The old font is kept so the finally block can restore it before the temporary font
			// handle is deleted.
			IntPtr oldFont = WGL.wgl.SelectObject(hdc, hFont);
			IntPtr memory = IntPtr.Zero;
			try {
				// Blank characters only need metrics, so no outline buffer is read and an empty
				// contour array is returned. The finally block still runs on this path.
				if(c == ' ' || c == (char)0x3000) {
					WGL.wgl.GetGlyphOutline(hdc, c, WGL.GetGlyphOutlineFormat.METRICS, out metric, 0, IntPtr.Zero, ref mat);
					gmf.cellIncX = metric.cellIncX * fscale;
					gmf.cellIncY = metric.cellIncY * fscale;
					gmf.glyphOrigin.x = metric.glyphOrigin.X * fscale;
					gmf.glyphOrigin.y = metric.glyphOrigin.Y * fscale;
					gmf.blackBoxX = gmf.cellIncX;
					gmf.blackBoxY = size * fscale;
					return bound;
				}
				
				// メモリ領域を取得
				int bufSize = (int)WGL.wgl.GetGlyphOutline(hdc, c, WGL.GetGlyphOutlineFormat.NATIVE, out metric, 0, IntPtr.Zero, ref mat);
				
				// どうも、この生ポインタで受け取る方法でなければ文字によって落ちるときがあるようだ(例えば「→」)
				memory = System.Runtime.InteropServices.Marshal.AllocHGlobal(bufSize);
				
				// アウトライン取得
				uint retVal;
				// The first NATIVE call, with a zero-length buffer, returned the needed size; this
				// second call fills the buffer.
				if((retVal = WGL.wgl.GetGlyphOutline(hdc, c, WGL.GetGlyphOutlineFormat.NATIVE, out metric, (uint)bufSize, memory, ref mat)) > 0) {
					int headerSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(WGL.TTPOLYGONHEADER));
					int curveHeaderSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(WGL.TTPOLYCURVEHEADER));
					int pointSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(WGL.POINTFX));
					
					// カウンタ
					int ptr = 0;
					// The buffer holds polygons back to back. Each header's countBuffer is that
					// polygon's byte length including the header, which gives ringEnd.
					while(ptr < bufSize) {
						Contour ring = new Contour();
						
						// ヘッダ取得
						WGL.TTPOLYGONHEADER head = (WGL.TTPOLYGONHEADER)System.Runtime.InteropServices.Marshal.PtrToStructure(IntPtr.Add(memory, ptr), typeof(WGL.TTPOLYGONHEADER));
						// 直前の位置
						WGL.POINTFX lastPoint = head.start;
						// ringに最初の位置を入れる
						ring.AddVertex(new double[] { head.start.x.ToDouble(), head.start.y.ToDouble(), 0 });
						int ringEnd = ptr + head.countBuffer;
						ptr += headerSize;
						
						// Inside a polygon, each curve record is a header followed by countPFX
						// points. The polygon's start point is held in its header, not repeated
						// here.
						while(ptr < ringEnd) {
							// 曲線ヘッダ取得
							WGL.TTPOLYCURVEHEADER curveHead = (WGL.TTPOLYCURVEHEADER)System.Runtime.InteropServices.Marshal.PtrToStructure(IntPtr.Add(memory, ptr), typeof(WGL.TTPOLYCURVEHEADER));
							ptr += curveHeaderSize;
							
							WGL.POINTFX[] pts = new WGL.POINTFX[curveHead.countPFX];
							
							// 位置取得
							for(int ptsIndex = 0; ptsIndex < curveHead.countPFX; ptsIndex ++) {
								pts[ptsIndex] = (WGL.POINTFX)System.Runtime.InteropServices.Marshal.PtrToStructure(IntPtr.Add(memory, ptr), typeof(WGL.POINTFX));
								ptr += pointSize;
							}
							
							// Line records add their points directly. Any other record type is
							// treated as a quadratic spline that starts at lastPoint.
							if(curveHead.type == TT_PRIM_LINE) {
								// 直線はそのまま
								for(int ptsIndex = 0; ptsIndex < curveHead.countPFX; ptsIndex ++) {
                                    ring.AddVertex(new double[] { pts[ptsIndex].x.ToDouble(), pts[ptsIndex].y.ToDouble(), 0 });
                                    lastPoint = pts[ptsIndex];
								}
							} else {
								// 曲線はBezier化
								double[][] d = BSpline2D(lastPoint, pts, curveSplitNum);
								lastPoint = pts[pts.Length - 1];
								d[0][2] = 0;
								// Starts at 1 because d[0] is lastPoint, which the ring already
								// holds.
								for(int ptsIndex = 1; ptsIndex < d.Length; ptsIndex ++) {
                                    d[ptsIndex][2] = 0;
                                    ring.AddVertex(d[ptsIndex]);
								}
							}
						}
						
						// 不要な最終終端を削除
						double[] v1 = ring.vertices[0];
						double[] v2 = ring.vertices[ring.vertices.Count - 1];
						// The outline usually ends back at its start, so a duplicate final vertex
						// is dropped before the winding is reversed and the points are scaled.
						if(v1[0] == v2[0] && v1[1] == v2[1] && v1[2] == v2[2]) {
							ring.vertices.RemoveAt(ring.vertices.Count - 1);
						}
						ring.ReverseVerticesArray();
						ring.ScaleVertices(scale);
						
						// The array grows by one element per contour, copying the previous
						// elements each time.
						Contour[] expansion = bound;
						bound = new Contour[expansion.Length + 1];
						expansion.CopyTo(bound, 0);
						bound[bound.Length - 1] = ring;
					}
				} else {
					throw new Exception("Could not retrieve glyph (GDI Error: 0x" + retVal.ToString("X") + ")");
				}
			} finally {
				System.Runtime.InteropServices.Marshal.FreeHGlobal(memory);
				// 元のフォントに戻し、拡大用のフォントを破棄する
				WGL.wgl.SelectObject(hdc, oldFont);
				WGL.wgl.DeleteObject(hFont);
				newf.Dispose();
			}
			
			// 位置情報をコピー
			gmf.blackBoxX = metric.blackBoxX * fscale;
			gmf.blackBoxY = metric.blackBoxY * fscale;
			
			gmf.cellIncX = metric.cellIncX * fscale;
			gmf.cellIncY = metric.cellIncY * fscale;
			
			gmf.glyphOrigin.x = metric.glyphOrigin.X * fscale;
			gmf.glyphOrigin.y = metric.glyphOrigin.Y * fscale;
			return bound;
		}
		
		/// <summary>
		/// Returns the value at t on the quadratic B-spline segment with the control values p1, p2 and p3.
		/// </summary>
		/// <returns>The value at t.</returns>
		/// <param name="p1">P1.</param>
		/// <param name="p2">P2.</param>
		/// <param name="p3">P3.</param>
		/// <param name="t">T.</param>
		private static double BSpline2D(double p1, double p2, double p3, double t) {
			// Quadratic Bézier form. For example, p1 = 0, p2 = 1, p3 = 0 at t = 0.5 gives 0.25·0 +
			// 0.5·1 + 0.25·0 = 0.5.
			double p ;
			double it = 1 - t;
			p = it * it * p1 + 2 * it * t * p2 + t * t * p3;
			return p;
		}
		
		
		/// <summary>
		/// Splits the quadratic B-spline from startPoint through points into splitNum lines for each segment.
		/// </summary>
		/// <returns>The points of the lines.</returns>
		/// <param name="startPoint">Start point.</param>
		/// <param name="points">Points.</param>
		/// <param name="splitNum">Split num.</param>
		private static double[][] BSpline2D(WGL.POINTFX startPoint, WGL.POINTFX[] points, int splitNum) {
			// The points form a quadratic B-spline: all but the last are control points, and the
			// last is the end point. Segment anchors are the start point, the midpoints between
			// neighbouring control points, and the end point, so each control point lies between
			// two anchors.
			if(splitNum <= 0) throw new ArgumentException("曲線の分割数は1以上でなければなりません。", "splitNum");
			
			// pointsを展開
			double[][] ps = new double[points.Length - 1][];
			int psIndex;
			for(psIndex = 0; psIndex < points.Length - 1; psIndex ++) {
				ps[psIndex] = points[psIndex].ToDoubleArray();
			}
			
			// 完成ループ頂点リストを作成
			double[][] p = new double[ps.Length + 1][];
			p[0] = startPoint.ToDoubleArray();
			for(int pIndex = 1, psIndex2 = 0; pIndex < p.Length - 1; pIndex ++, psIndex2 ++) {
				p[pIndex] = new double[2];
				p[pIndex][0] = (ps[psIndex2][0] + ps[psIndex2 + 1][0]) / 2;
				p[pIndex][1] = (ps[psIndex2][1] + ps[psIndex2 + 1][1]) / 2;
			}
			p[p.Length - 1] = points[points.Length - 1].ToDoubleArray();
			
			// 出力配列用
			double[][] ret = new double[p.Length + ps.Length * (splitNum - 1)][];
			
			ret[0] = new double[]{p[0][0], p[0][1], 0};
			int retIndex = 1;
			double t = 0;
			float tInter = 1f / splitNum;
			for(int pIndex = 0; pIndex < ps.Length; pIndex ++) {
				// Samples run from t = 1/splitNum to 1, so each segment's end anchor is emitted.
				// Its start point comes from the previous segment or from ret[0].
				for(int spl = 1; spl <= splitNum; spl ++) {
					t = tInter * spl;
					ret[retIndex] = new double[3];
					ret[retIndex][0] = BSpline2D(p[pIndex][0], ps[pIndex][0], p[pIndex + 1][0], t);
					ret[retIndex][1] = BSpline2D(p[pIndex][1], ps[pIndex][1], p[pIndex + 1][1], t);
					ret[retIndex][2] = 0;
					retIndex ++;
				}
			}
			return ret;
			
		}
		#endregion
	}
}
