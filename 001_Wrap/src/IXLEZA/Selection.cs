/*
 * Picks models through OpenGL selection mode. PickModel narrows the projection to a region around
 * the mouse and redraws the models with names on the name stack. It then returns to render mode
 * for the hit count and keeps the parsed hit with the smallest zMin. That hit's first name is
 * mapped back to a model or a child model. UnProjectMousePosition reads one depth pixel and
 * un-projects it instead.
 */
using System.Collections.Generic;
using GLSharp;
using GL;
using GLU;

namespace IXLEZA
{
    /// <summary>
    /// ビューポート内に描画されているモデルに対して、当たり判定のテストを行うメソッドを集約したクラスです。
    /// </summary>
    public static class Selection
    {
        /// <summary>
        /// セレクションバッファーのサイズを表します。
        /// </summary>
        public static int selectionBufferLength = 100;

        /// <summary>
        /// ビューポート内に描かれているモデルに対して、当たり判定のテスト（ピッキング）を行います。
        /// 複数のモデルがヒットした場合は、視点座標系の座標値 Z の最小値が最も小さい（最も手前にある）モデルを返します。
        /// </summary>
        /// <param name="models">当たり判定のテスト (ピッキング) を行うモデルを複数指定します。</param>
        /// <param name="mouseX">X 座標を指定します。(ウィンドウ左下が原点の物理デバイス X 座標。)</param>
        /// <param name="mouseY">Y 座標を指定します。(ウィンドウ左下が原点の物理デバイス Y 座標。)</param>
        /// <param name="width">セレクション ウィンドウ幅を定義するマウスでピックされる周辺の領域の幅を指定します。</param>
        /// <param name="height">セレクション ウィンドウ高さを定義するマウスでピックされる周辺の領域の高さを指定します。</param>
        /// <param name="camera">当たり判定のテスト（ピッキング）の描画に使用するカメラ オブジェクトを指定します。</param>
        /// <param name="viewport">現在のビューポートのコンポーネントを含む配列を指定します。配列の内容は ( X, Y, width, height ) の順番です。</param>
        /// <param name="pickChild">子モデル単位でピックする場合は true を指定します。
        /// このとき、サブモデル全体で連続した一意の数値を名前として割り当てて当たり判定テストを行い、ヒットした子モデルを返します。
        /// false の場合は、指定したモデル単位で当たり判定テストを行います。</param>
        /// <returns>ヒットしたモデルを返します。
        /// ヒットのない場合は null が返されます。</returns>
        public static Model PickModel(IList<Model> models, double mouseX, double mouseY, double width, double height, Camera camera, int[] viewport, bool pickChild)
        {
            // A new array is zero-filled, and ParseSelectionBuffer relies on a zero count to find
            // the end of the records.
            uint[] selectionBuffer = new uint[selectionBufferLength];
            Model hitModel = null;
            uint numberOfHits = 0;
            uint multiPickModelCounter = 0;
            // In child mode, entry i receives the last name handed out through models[i].
            uint[] pickIndexStack = new uint[models.Count];
            // セレクション バッファーを指定します。
            gl.SelectBuffer(selectionBuffer.Length, selectionBuffer);
            // モデルに関する情報を名前スタックに入れて当たり判定（ヒット判定）のテストを行うセレクション モードに変更します。
            gl.RenderMode(RenderingMode.SELECT);
            // ネーム スタックへのモデルの登録を初期化します。
            gl.InitNames();
            // ネーム スタックに一時名 0 を登録（null）します。
            gl.PushName(0);

            // 描画している射影変換行列を退避します。
            gl.MatrixMode(MatrixMode.PROJECTION);
            // This push is matched by the PopMatrix after drawing, so the caller's projection is
            // restored.
            gl.PushMatrix();
            gl.LoadIdentity();

            // Starting from identity, PickMatrix limits drawing to the width by height region
            // centred on the mouse position within the viewport.
            glu.PickMatrix(mouseX, mouseY, width, height, viewport);

            // 射影変換行列を描画に適用します。
            camera.ApplyProjection();

            gl.MatrixMode(MatrixMode.MODELVIEW);
            camera.ApplyCameraPosition();

            if (pickChild == true)
            {
                // サブモデル全体で連続した一意の数値を名前として割り当て、サブモデルのピックテスト (当たり判定テスト) を行います。
                multiPickModelCounter = 1;
                // Example: if models[0] hands out names 1 to 3 and models[1] hands out names 4 and
                // 5, pickIndexStack becomes {3, 5}.
                for (int i = 0; i < models.Count; i++)
                {
                    // 注：ヒットObjの特定の名前をディフォルトカメラで表示されているオブジェクト全体で一意の連続した整数として表現
                    models[i].DrawSceneForSelectionMode(ref multiPickModelCounter);
                    // これまでオブジェクトに割り当てた一意の連続した整数を配列に保存していくコード。
                    pickIndexStack[i] = multiPickModelCounter - 1;
                }
            }
            else
            {
                for (int i = 0; i < models.Count; i++)
                {
                    // LoadName replaces the placeholder 0 on top of the name stack, so a hit's
                    // names[0] is the model index. A null entry still uses up an index.
                    gl.LoadName((uint)i);
                    if (models[i] != null)
                    {
                        models[i].DrawScene();
                    }
                }
            }

            gl.MatrixMode(MatrixMode.PROJECTION);
            gl.PopMatrix();

            // 描画モードに戻し、ヒットした数を求めます。
            numberOfHits = gl.RenderMode(RenderingMode.RENDER);

            // In select mode, RenderMode returns the hit count. With zero hits, hitModel stays
            // null.
            if (numberOfHits >= 1)
            {
                List<HitObjectData> hitList = HitObjectData.ParseSelectionBuffer(selectionBuffer);
                if (hitList.Count == 0)
                {
                    return null;
                }
                HitObjectData targetData = hitList[0];
                // Strict less-than keeps the earlier record when two records have equal zMin.
                for (int i = 1; i < hitList.Count; i++)
                {
                    // 一つ前に選ばれた HitObjectData の値をチェックして、視点から見て最も手前に近いオブジェクトを探し当てる。
                    if (hitList[i].zMin < targetData.zMin)
                    {
                        targetData = hitList[i];
                    }
                }
                if (pickChild)
                {
                    for (int i = 0; i < models.Count; i++)
                    {
                        // The first model whose last name reaches the hit name owns it. With
                        // pickIndexStack {3, 5} and name 5, models[0] fails and models[1] matches.
                        if (pickIndexStack[i] >= targetData.names[0])
                        {
                            // The hit name becomes a zero-based child index within the owning
                            // model. For example, name 5 gives 5 - 1 - 3 = 1, while name 2 in
                            // models[0] gives 1.
                            int index = targetData.names[0] - 1;
                            if (i > 0)
                            {
                                index -= (int)pickIndexStack[i - 1];
                            }
                            hitModel = models[i].FindChild(index);
                            break;
                        }
                    }
                }
                else
                {
                    // Here names[0] is the index given to LoadName, so it indexes models directly.
                    hitModel = models[targetData.names[0]];
                }
            }
            return hitModel;
        }

        /// <summary>
        /// ビューポート内に描かれているモデルに対して、当たり判定のテスト（ピッキング）を行います。
        /// 複数のモデルがヒットした場合は、視点座標系の座標値 Z の最小値が最も小さい（最も手前にある）モデルを返します。
        /// </summary>
        /// <param name="models">当たり判定のテスト (ピッキング) を行うモデルを複数指定します。</param>
        /// <param name="mouseX">X 座標を指定します。(ウィンドウ左下が原点の物理デバイス X 座標。)</param>
        /// <param name="mouseY">Y 座標を指定します。(ウィンドウ左下が原点の物理デバイス Y 座標。)</param>
        /// <param name="width">セレクション ウィンドウ幅を定義するマウスでピックされる周辺の領域の幅を指定します。</param>
        /// <param name="height">セレクション ウィンドウ高さを定義するマウスでピックされる周辺の領域の高さを指定します。</param>
        /// <param name="camera">当たり判定のテスト（ピッキング）の描画に使用するカメラ オブジェクトを指定します。</param>
        /// <param name="viewport">現在のビューポートのコンポーネントを含む配列を指定します。配列の内容は ( X, Y, width, height ) の順番です。</param>
        /// <param name="pickChild">子モデル単位でピックする場合は true を指定します。
        /// このとき、サブモデル全体で連続した一意の数値を名前として割り当てて当たり判定テストを行い、ヒットした子モデルを返します。
        /// false の場合は、指定したモデル単位で当たり判定テストを行います。</param>
        /// <returns>ヒットしたモデルを返します。
        /// ヒットのない場合は null が返されます。</returns>
        public static Model PickModel(Model[] models, double mouseX, double mouseY, double width, double height, Camera camera, int[] viewport, bool pickChild)
        {
            // Arrays implement IList<Model>, so this overload forwards to the list version.
            return PickModel((IList<Model>)models, mouseX, mouseY, width, height, camera, viewport, pickChild);
        }

        /// <summary>
        /// 指定したウィンドウ座標の深度値を読み取り、その位置をモデル空間へ逆変換した結果を返します。
        /// </summary>
        public static float[] UnProjectMousePosition(int x, int y, out float depth, ReadBufferMode buffer)
        {
            float[] z = new float[1];
            gl.ReadBuffer(buffer);
            gl.PixelStore(PixelStoreType.UNPACK_ALIGNMENT, 1);
            // Reads a single float depth value at window pixel (x, y) from the chosen buffer.
            gl.ReadPixels(x, y, 1, 1, PixelFormat.DEPTH_COMPONENT, PixelType.FLOAT, z);
            depth = z[0];
            // The same depth is returned through depth and passed to UnProject together with x and
            // y.
            return glu.UnProject(x, y, z[0]);
        }
    }
}
