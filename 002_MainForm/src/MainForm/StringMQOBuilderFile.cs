/*
 * Reads and writes the editor's working state as a line-based text document: two header lines, a
 * blank line, then named regions, each wrapped in lines holding only "{" and "}". Save writes the
 * View, Material, RTF and Layout regions from the form's fields and from its view's camera and
 * light. Load checks the header, then hands each region name it meets to a reader that consumes
 * the lines up to and including that region's closing brace. Load only assigns fields, so the
 * caller must rebuild the model afterwards. Numbers are written and parsed with the current
 * culture.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using GLSharp;
using IXLEZA;

namespace MQOString
{
	public partial class StringMQOBuilder : Form
	{
		private static class FileIO
		{
			private const string DocumentHeaderNote = "String MQObject Builder Document";
			private const string DocumentFormatVersion = "Format 1.0";
			private const string DocumentRegionBeginWord = "{";
			private const string DocumentRegionEndWord = "}";

			/// <summary>
			/// Region names are written and matched through ToString(), so renaming a member
			/// changes the file format. None sits at the bottom of the load stack and means
			/// "between regions".
			/// </summary>
			private enum DocumentRegion
			{
				None,
				Material,
				Layout,
				RTF,
				View,
			}

			/// <summary>
			/// Member names are the keys of the lines in the View region, so their spelling is part
			/// of the file format.
			/// </summary>
			private enum ViewParams
			{
				BGColor,
				CameraPosition,
				CameraUp,
				LightDirectoin,
			}

			/// <summary>
			/// Member names are the keys of the lines in the Layout region. They are matched
			/// exactly, so renaming one makes older files skip that setting.
			/// </summary>
			private enum TextModelParams
			{
				Extrusion,
				NumCueveSplit,
				Layout,
				CharSpace,
				LineSpace,
				Vertical,
			}

			/// <summary>
			/// Overwrites any existing file. Load dispatches on each region name, so it does not
			/// depend on the order in which the regions are written here.
			/// </summary>
			public static void Save(StringMQOBuilder form, string filePath)
			{
				StreamWriter sw = null;

				try
				{
					sw = new StreamWriter(filePath, false, System.Text.Encoding.Default);
					sw.WriteLine(DocumentHeaderNote);
					sw.WriteLine(DocumentFormatVersion);
					sw.WriteLine();

					// 表示設定
					sw.WriteLine(DocumentRegion.View.ToString());
					sw.WriteLine(DocumentRegionBeginWord);
					float[] bgColor = form.modelView.ClearColor;
					// Only red, green and blue are stored; LoadViewParams sets alpha back to 0 on
					// reading.
					sw.WriteLine("{0} {1} {2} {3}", ViewParams.BGColor.ToString(), bgColor[0], bgColor[1], bgColor[2]);
					float[] camPos = form.modelView.cam.position;
					float[] camUp = form.modelView.cam.up;
					sw.WriteLine("{0} {1} {2} {3}", ViewParams.CameraPosition.ToString(), camPos[0], camPos[1], camPos[2]);
					sw.WriteLine("{0} {1} {2} {3}", ViewParams.CameraUp.ToString(), camUp[0], camUp[1], camUp[2]);
					float[] lightDir = form.modelView.light0.direction;
					sw.WriteLine("{0} {1} {2} {3}", ViewParams.LightDirectoin.ToString(), lightDir[0], lightDir[1], lightDir[2]);
					sw.WriteLine(DocumentRegionEndWord);

					// マテリアル設定
					sw.WriteLine(DocumentRegion.Material.ToString());
					sw.WriteLine(DocumentRegionBeginWord);
					StringMQOBuilder.FileIO.WriteLineMaterial(sw, form.material, form.material.name);
					sw.WriteLine(DocumentRegionEndWord);

					// テキスト本文
					sw.WriteLine(DocumentRegion.RTF.ToString());
					sw.WriteLine(DocumentRegionBeginWord);
					// This uses Write, not WriteLine. If the RTF does not end with a line break,
					// the region's closing brace lands on the RTF's last line, and LoadRTFText
					// handles both layouts.
					sw.Write(form.rtfText);
					sw.WriteLine(DocumentRegionEndWord);

					// テキスト設定
					sw.WriteLine(DocumentRegion.Layout);
					sw.WriteLine(DocumentRegionBeginWord);
					// The layout is written by enum name so that Enum.Parse can read it back, and
					// textVertical is written as True or False for bool.Parse.
					sw.WriteLine("{0} {1}", TextModelParams.Layout, form.layout);
					sw.WriteLine("{0} {1}", TextModelParams.CharSpace, form.charSpace);
					sw.WriteLine("{0} {1}", TextModelParams.LineSpace, form.lineSpace);
					sw.WriteLine("{0} {1}", TextModelParams.Extrusion, form.extrusion);
					sw.WriteLine("{0} {1}", TextModelParams.NumCueveSplit, form.numCurveSplit);
					sw.WriteLine("{0} {1}", TextModelParams.Vertical, form.textVertical);
					sw.WriteLine(DocumentRegionEndWord);
				}
				catch (Exception e)
				{
					throw e;
				}
				finally
				{
					// The writer is closed even when writing fails, which flushes what was written
					// and frees the file handle.
					if (sw != null)
					{
						sw.Close();
					}
				}
			}

			/// <summary>
			/// Writes a single line: "name" col(r g b a) dif(d) amb(a) emi(e) spc(s) power(p), with
			/// an optional tex("path"). LoadMaterial finds each field by its keyword, so the quoted
			/// name must come first but the other fields may be in any order.
			/// </summary>
			private static void WriteLineMaterial(StreamWriter sw, Material mat, string materialName)
			{
				sw.Write("{0} col({1} {2} {3} {4}) dif({5}) amb({6}) emi({7}) spc({8}) power({9})",
					"\"" + materialName + "\"", mat.Color[0], mat.Color[1], mat.Color[2], mat.Color[3],
					mat.DiffuseRate, mat.AmbientRate, mat.EmissionRate, mat.SpecularRate, mat.shininess);

				if (mat.texture != null && mat.texture.ImageFilePath != null)
				{
					string texImageFilePath = mat.texture.ImageFilePath;
					// The explicit "\r\n" makes both branches end the line the same way.
					sw.Write(" tex(\"{0}\")\r\n", texImageFilePath);
				}
				else
				{
					sw.Write("\r\n");
				}
			}

			/// <summary>
			/// A missing file raises FileNotFoundException before anything is opened; the Load menu
			/// handler reports that case separately. None is pushed first so that Peek always has
			/// an element to return.
			/// </summary>
			public static void Load(StringMQOBuilder form, string filePath)
			{
				if (!File.Exists(filePath))
				{
					throw new FileNotFoundException("ファイルが見つかりません。", filePath);
				}

				Stack<DocumentRegion> regionStack = new Stack<DocumentRegion>();
				regionStack.Push(DocumentRegion.None);

				StreamReader sr = null;

				try
				{
					sr = new StreamReader(filePath, System.Text.Encoding.Default);

					string buf = null;
					string[] bufArr = null;

					// ヘッダー
					buf = sr.ReadLine().Trim();
					if (buf != DocumentHeaderNote)
					{
						throw new FileLoadException("指定されたファイルは有効なファイルではありません。");
					}
					buf = sr.ReadLine().Trim();
					bufArr = buf.Split(' ');
					// For "Format 1.0" the second token is "1.0". A version line without a space
					// or with a non-numeric token throws here.
					float docVersion = float.Parse(bufArr[1]);

					// 空白行
					sr.ReadLine();

					// Each trimmed line that names a region is pushed. Its reader then consumes
					// from the "{" line through the "}" line, and the pop returns the stack to
					// None. Lines that are not region names leave None on top and are skipped.
					while ((buf = sr.ReadLine()) != null)
					{
						buf = buf.Trim();
						if (buf == DocumentRegion.Layout.ToString())
						{
							regionStack.Push(DocumentRegion.Layout);
						}
						else if (buf == DocumentRegion.Material.ToString())
						{
							regionStack.Push(DocumentRegion.Material);
						}
						else if (buf == DocumentRegion.RTF.ToString())
						{
							regionStack.Push(DocumentRegion.RTF);
						}
						else if (buf == DocumentRegion.View.ToString())
						{
							regionStack.Push(DocumentRegion.View);
						}

						switch (regionStack.Peek())
						{
							case DocumentRegion.Material:
								form.material = LoadMaterial(sr);
								regionStack.Pop();
								break;

							case DocumentRegion.Layout:
								LoadLayout(form, sr);
								regionStack.Pop();
								break;

							case DocumentRegion.RTF:
								form.rtfText = LoadRTFText(sr);
								regionStack.Pop();
								break;

							case DocumentRegion.View:
								LoadViewParams(form, sr);
								regionStack.Pop();
								break;

							case DocumentRegion.None:
								break;
						}
					}
				}
				catch (Exception e)
				{
					throw e;
				}
				finally
				{
					if (sr != null)
					{
						sr.Close();
					}
				}
			}

			/// <summary>
			/// Skips the "{" line, then reads key/value lines until a trimmed "}". Blank lines and
			/// one-token lines are skipped, and unknown keys are ignored. Each known key needs
			/// three numbers after it. If the file ends before "}", ReadLine returns null and Trim
			/// throws.
			/// </summary>
			private static void LoadViewParams(StringMQOBuilder form, StreamReader sr)
			{
				sr.ReadLine();

				string buf = null;
				string[] val = null;

				while ((buf = sr.ReadLine().Trim()) != DocumentRegionEndWord)
				{
					if (buf == "")
					{
						continue;
					}

					val = buf.Split(' ');
					if (val.Length < 2)
						continue;

					if (val[0] == ViewParams.BGColor.ToString())
					{
						// Alpha is always set to 0, the same value the designer gives the view's
						// clear color.
						form.modelView.ClearColor = new float[] { float.Parse(val[1]), float.Parse(val[2]), float.Parse(val[3]), 0f };
					}

					if (val[0] == ViewParams.CameraPosition.ToString())
					{
						form.modelView.cam.position = new float[] { float.Parse(val[1]), float.Parse(val[2]), float.Parse(val[3]) };
					}

					if (val[0] == ViewParams.CameraUp.ToString())
					{
						form.modelView.cam.up = new float[] { float.Parse(val[1]), float.Parse(val[2]), float.Parse(val[3]) };
					}

					if (val[0] == ViewParams.LightDirectoin.ToString())
					{
						form.modelView.light0.direction = new float[] { float.Parse(val[1]), float.Parse(val[2]), float.Parse(val[3]) };
					}
				}
			}

			/// <summary>
			/// Expects the "{" line, exactly one material line and the "}" line. The name runs from
			/// index 1 to the next quote: for "\"material\" col(...", e is 9 and the name is
			/// Substring(1, 8), which is "material".
			/// </summary>
			private static Material LoadMaterial(StreamReader sr)
			{
				sr.ReadLine();
				string buf = sr.ReadLine();

				int s, e;
				string val;
				string[] valArr;
				string name;
				float diffuseRate, ambientRate, specularRate, emissionRate, shininess;
				float[] color = new float[4];
				bool vertexColor = false;

				buf = buf.Trim();
				e = buf.IndexOf('"', 1);
				name = buf.Substring(1, e - 1);

				// "vcol(1)" contains "col(", so the search for col( starts 7 characters after it;
				// otherwise it would find the col( inside vcol.
				s = buf.IndexOf("vcol(1)");
				if (s >= 0)
				{
					vertexColor = true;
					s += 7;
				}
				else
				{
					vertexColor = false;
					s = 0;
				}

				// The text between col( and the next ")" must hold four numbers separated by
				// single spaces, such as "0.8 0.2 0.1 1".
				s = buf.IndexOf("col(", s);
				s += 4;
				e = buf.IndexOf(")", s);
				val = buf.Substring(s, e - s);
				valArr = val.Split(' ');
				for (int i = 0; i < 4; ++i)
				{
					color[i] = float.Parse(valArr[i]);
				}

				// The dif, amb, spc, emi and power searches start from the beginning of the line,
				// and each value runs to the first ")" after its keyword.
				s = buf.IndexOf("dif(");
				s += 4;
				e = buf.IndexOf(")", s);
				val = buf.Substring(s, e - s);
				diffuseRate = float.Parse(val);

				s = buf.IndexOf("amb(");
				s += 4;
				e = buf.IndexOf(")", s);
				val = buf.Substring(s, e - s);
				ambientRate = float.Parse(val);

				s = buf.IndexOf("spc(");
				s += 4;
				e = buf.IndexOf(")", s);
				val = buf.Substring(s, e - s);
				specularRate = float.Parse(val);

				s = buf.IndexOf("emi(");
				s += 4;
				e = buf.IndexOf(")", s);
				val = buf.Substring(s, e - s);
				emissionRate = float.Parse(val);

				s = buf.IndexOf("power(");
				s += 6;
				e = buf.IndexOf(")", s);
				val = buf.Substring(s, e - s);
				shininess = float.Parse(val);

				s = buf.IndexOf("tex(");

				Material newMaterial;

				// テクスチャ
				if (s > 0)
				{
					s += 4;
					e = buf.IndexOf("\")", s + 1) + 1;
					val = buf.Substring(s, e - s);
					val = val.Trim('"');

					newMaterial = new Material(name,
						color[0], color[1], color[2], color[3],
						ambientRate, diffuseRate, specularRate, emissionRate, shininess,
						val, true);

				}
				else
				{
					newMaterial = new Material(name,
						color[0], color[1], color[2], color[3],
						ambientRate, diffuseRate, specularRate, emissionRate, shininess);
				}

				newMaterial.vertexColor = vertexColor;

				// Consumes the region's closing "}" line.
				sr.ReadLine();

				return newMaterial;
			}

			/// <summary>
			/// Skips the "{" line. If the next line is already "}", the region is empty and "" is
			/// returned.
			/// </summary>
			private static string LoadRTFText(StreamReader sr)
			{
				sr.ReadLine();

				string buf = null;
				string rtfText = null;

				buf = sr.ReadLine();
				if (buf.Trim() == DocumentRegionEndWord)
				{
					return "";
				}

				// RTF の最後の行も "}" なので、領域の終わりは RTF の波括弧の組が閉じたところで見分ける
				rtfText = buf;
				int depth = CountGroups(buf);
				while (depth > 0 && (buf = sr.ReadLine()) != null)
				{
					rtfText = rtfText + "\r\n" + buf;
					depth += CountGroups(buf);
				}
				if (depth < 0)
				{
					// 領域の終わりが RTF の最後の行に続いている
					rtfText = rtfText.Substring(0, rtfText.LastIndexOf(DocumentRegionEndWord));
				}
				else
				{
					// The RTF's braces closed on their own line, so the region's "}" is on the
					// next line and is read and discarded here.
					sr.ReadLine();
				}

				return rtfText;
			}

			/// <summary>
			/// 行の中で開いた RTF の組の数から閉じた組の数を引いた数を返します。\{ \} \\ は文字として数えません。
			/// </summary>
			private static int CountGroups(string line)
			{
				int depth = 0;
				for (int i = 0; i < line.Length; i++)
				{
					// The character after a backslash is skipped, so "\{", "\}" and "\\" are not
					// counted. For "{\b x\}}" the count goes +1, then skips b, skips the escaped
					// }, and the final } brings it back to 0.
					if (line[i] == '\\')
						i++;
					else if (line[i] == '{')
						depth++;
					else if (line[i] == '}')
						depth--;
				}
				return depth;
			}

			/// <summary>
			/// Skips the "{" line and reads key/value lines until "}"; blank lines, one-token lines
			/// and unknown keys are ignored. Each value is parsed by the type of its field, and a
			/// bad value throws.
			/// </summary>
			private static void LoadLayout(StringMQOBuilder form, StreamReader sr)
			{
				sr.ReadLine();

				string buf = null;
				string[] bufArr = null;

				while ((buf = sr.ReadLine().Trim()) != DocumentRegionEndWord)
				{
					if (buf == "")
					{
						continue;
					}

					bufArr = buf.Split(' ');
					if (bufArr.Length < 2)
						continue;

					if (bufArr[0] == TextModelParams.Layout.ToString())
					{
						form.layout = (TextLayout)Enum.Parse(typeof(TextLayout), bufArr[1]);
					}
					else if (bufArr[0] == TextModelParams.CharSpace.ToString())
					{
						form.charSpace = float.Parse(bufArr[1]);
					}
					else if (bufArr[0] == TextModelParams.LineSpace.ToString())
					{
						form.lineSpace = float.Parse(bufArr[1]);
					}
					else if (bufArr[0] == TextModelParams.Extrusion.ToString())
					{
						form.extrusion = float.Parse(bufArr[1]);
					}
					else if (bufArr[0] == TextModelParams.NumCueveSplit.ToString())
					{
						form.numCurveSplit = int.Parse(bufArr[1]);
					}
					else if (bufArr[0] == TextModelParams.Vertical.ToString())
					{
						form.textVertical = bool.Parse(bufArr[1]);
					}
				}
			}
		}
	}
}
