using System;
using System.Drawing;

namespace GLSharp
{
    /// <summary>
    /// 3d モデルの材質を定義するためのクラスです。
    /// テクスチャ（画像）を設定することができ、マテリアルの物理的なパラメータを管理するメソッドも用意しています。
    /// </summary>
    public class Material : ICloneable
    {
        #region メンバ変数
        /// <summary>
        /// テクスチャです。
        /// </summary>
        public Texture2D texture;
        /// <summary>
        /// ワールド空間をライティングする空間光線の反射係数を保持します。
        /// </summary>
        private float ambientRate = 1.0f;
        /// <summary>
        /// ワールド空間をライティングするディフューズ光線の反射係数を保持します。
        /// </summary>
        private float diffuseRate = 1.0f;
        /// <summary>
        /// 3d モデルの材質を表現するためのマテリアル（材料）名
        /// </summary>
        public string name = "";
        /// <summary>
        /// ディフォルトの空間光線をワールド空間に反射する係数です。
        /// </summary>
        public static float defaultAmbient = 0.5f;
        /// <summary>
        /// ディフォルトのディフューズ光線をワールド空間に反射する係数です。
        /// </summary>        
        public static float defaultDiffuse = 1.0f;
        /// <summary>
        /// ディフォルトのスペキュラ光線をワールド空間に反射する係数です。
        /// </summary>        
        public static float defaultSpecular = 1.0f;
        /// <summary>
        /// ディフォルトのエミッション光線をワールド空間に反射する係数です。
        /// </summary>        
        public static float defaultEmission = 0.0f;
        /// <summary>
        /// ディフォルトの鏡面反射の鋭さ（shininess）です。
        /// </summary>        
        public static float defaultShininess = 50.0f;
        /// <summary>
        /// ワールド空間をライティングするスペキュラ光線の反射係数を保持します。
        /// </summary>
        private float specularRate = 1.0f;
        /// <summary>
        /// ワールド空間をライティングするエミッション光線の反射係数を保持します。
        /// </summary>
        private float emissionRate = 1.0f;
        /// <summary>
        /// 空間光線 (ambient) の反射強度を表す R、G、B、A の 4 つの値を一次元の配列で格納したもので、
        /// それぞれの色は 0.0f から 1.0f までの浮動小数で表現されます。
        /// A は半透明成分を表します。色の値が小さいほど暗く、色の値が大きいほど明るくなります。
        /// </summary>
        public float[] ambient = new float[] { 0.2f, 0.2f, 0.2f, 1 };
        /// <summary>
        /// ワールド空間をライティングするディフューズ光線の反射強度を保持します。
        /// </summary>
        public float[] diffuse = new float[] { 0.7f, 0.7f, 0.7f, 1 };
        /// <summary>
        /// ワールド空間をライティングするスペキュラ光線の反射強度を保持します。
        /// </summary>
        public float[] specular = new float[] { 1, 1, 1, 1 };
        /// <summary>
        /// ワールド空間をライティングするエミッション光線を保持します。
        /// </summary>
        public float[] emission = new float[] { 0, 0, 0, 0 };
        /// <summary>
        /// 鏡面反射の鋭さ (shininess) を保持します。
        /// </summary>
        public float shininess = 30;
        /// <summary>
        /// ワールド空間をライティングする光線の反射対象を色で指定するかどうかのフラグを保持します。
        /// </summary>
        public bool vertexColor = false;
        /// <summary>
        /// 空間光線をワールド空間に反射する係数を設定するプロパティです。
        /// 0.0f から 1.0f の値を取ります
        /// </summary>
        public float AmbientRate
        {
            get { return ambientRate; }
            // The setter rebuilds components 0 to 2 from color, so color must be assigned before
            // it runs. Component 3 is left to Alpha. For example, color (1, 0.5, 0) with rate 0.5
            // gives ambient (0.5, 0.25, 0). Values written by SetAmbient are overwritten.
            set
            {
                ambientRate = value;
                ambient[0] = color[0] * value;
                ambient[1] = color[1] * value;
                ambient[2] = color[2] * value;
            }
        }
        /// <summary>
        /// ディフューズ光線をワールド空間に反射する係数を設定するプロパティです。
        /// 0.0f から 1.0f の値を取ります。
        /// </summary>
        public float DiffuseRate
        {
            get { return diffuseRate; }
            set
            {
                // Follows the same rule as AmbientRate, rgb = color times rate. For example, color
                // (1, 0, 0) with 0.7 gives (0.7, 0, 0). SetDiffuse values are overwritten.
                diffuseRate = value;
                diffuse[0] = color[0] * value;
                diffuse[1] = color[1] * value;
                diffuse[2] = color[2] * value;
            }
        }
        /// <summary>
        /// スペキュラ光線をワールド空間に反射する係数を設定するプロパティです。
        /// 0.0f から 1.0f の値を取ります。
        /// </summary>
        public float SpecularRate
        {
            get { return specularRate; }
            set
            {
                // Unlike the other rates, specular rgb is the rate itself and ignores color. Rate
                // 0.8 gives (0.8, 0.8, 0.8) for any surface color.
                specularRate = value;
                specular[0] = value;
                specular[1] = value;
                specular[2] = value;
            }
        }
        /// <summary>
        /// エミッション光線をワールド空間に反射する係数を設定するプロパティです。
        /// 0.0f から 1.0f の値を取ります。
        /// </summary>
        public float EmissionRate
        {
            get { return emissionRate; }
            set
            {
                // Emission follows color the same way ambient does. The field starts at 1.0, but
                // the constructors pass defaultEmission, so materials built with the defaults get
                // black emission.
                emissionRate = value;
                emission[0] = color[0] * value;
                emission[1] = color[1] * value;
                emission[2] = color[2] * value;
            }
        }
        /// <summary>
        /// マテリアルのオブジェクト面の色 (R, G, B, A) を保持します。
        /// </summary>
        private float[] color = new float[4];
        /// <summary>
        /// このマテリアルのアルファ値（透明度を決定する）を決めるプロパティです。
        /// 1.0f が不透明
        /// 0.0f が透明
        /// </summary>
        public float Alpha
        {
            get { return color[3]; }
            // This is the only setter that keeps component 3 of color and of all four lighting
            // arrays in step. The rate setters never touch it.
            set { color[3] = value; ambient[3] = value; diffuse[3] = value; specular[3] = value; emission[3] = value; }
        }
        #endregion
        /// <summary>
        /// マテリアルのオブジェクト面の色を保持します。各成分は 0.0f に近くなるに従って暗く、1.0f に近づくに従って明るくなります。
        /// 設定すると、各反射係数に基づいて ambient、diffuse、emission の色とアルファ値が更新されます。
        /// </summary>
        public float[] Color
        {
            // Returns the live array. Writing into it changes what Color4 receives, but ambient,
            // diffuse and emission keep their old values until a rate setter or Color runs again.
            get { return color; }
            set
            {
                // Stores the caller's array by reference, so later edits to it are seen here, and
                // it must hold at least four values. color is assigned first because every rate
                // setter reads it. The stored rates then recompute the lighting arrays: color (0,
                // 0, 1, 0.5) with ambientRate 0.5 gives ambient (0, 0, 0.5, 0.5).
                color = value; AmbientRate = ambientRate; DiffuseRate = diffuseRate; SpecularRate = specularRate; EmissionRate = emissionRate; Alpha = value[3];
            }
        }

        /// <summary>
        /// マテリアルを定義する色の成分（red, green, blue を float 値に変換したもの）と材料の反射係数を指定してマテリアル名マテリアルで初期化します。
        /// </summary>
        /// <param name="name">マテリアル名</param>
        /// <param name="r">red 成分</param>
        /// <param name="g">green 	成分</param>
        /// <param name="b">blue 成分</param>
        /// <param name="a">alpha 成分（不透明度）</param>
        /// <param name="amb">ambient 係数</param>
        /// <param name="diff">diffuse 係数</param>
        /// <param name="spec">specular 係数</param>
        /// <param name="emi">emission 係数</param>
        /// <param name="shin">shininess 係数</param>
        public Material(string name, float r, float g, float b, float a, float amb, float diff, float spec, float emi, float shin)
        {
            // color must exist before the rate setters read it. Alpha is set last so that
            // component 3 of every array matches a; otherwise emission would keep the 0 from its
            // initializer. With the defaults and r, g, b, a = 1, 0, 0, 1, this gives ambient (0.5,
            // 0, 0, 1), diffuse (1, 0, 0, 1), specular (1, 1, 1, 1), emission (0, 0, 0, 1) and
            // shininess 50.
            color = new float[] { r, g, b, a };
            AmbientRate = amb;
            DiffuseRate = diff;
            SpecularRate = spec;
            EmissionRate = emi;
            Alpha = a;
            this.shininess = shin;
            this.texture = null;
            this.name = name;
        }

        /// <summary>
        ///  マテリアルを定義する色の成分（red, green, blue を float 値に変換したもの）と材料の反射係数を指定してマテリアル名マテリアルで初期化します。
        /// </summary>
        /// <param name="name">マテリアル名</param>
        /// <param name="color">color 成分（red, green, blue を float 値に変換したもの）</param>
        /// <param name="a">alpha 成分（不透明度）</param>
        /// <param name="amb">ambient 係数</param>
        /// <param name="diff">diffuse 係数</param>
        /// <param name="spec">specular 係数</param>
        /// <param name="emi">emission 係数</param>
        /// <param name="shin">shininess 係数</param>
        public Material(string name, Color color, float a, float amb, float diff, float spec, float emi, float shin)
            : this(name, color.R / 255.0f, color.G / 255.0f, color.B / 255.0f, a, amb, diff, spec, emi, shin)
        {
        }

        /// <summary>
        /// マテリアルを定義する色の成分（red, green, blue を float 値に変換したもの）とアルファ値を指定して、マテリアル名マテリアルで初期化します。
        /// </summary>
        /// <param name="name">マテリアル名</param>
        /// <param name="color">color 成分（red, green, blue を float 値に変換したもの）</param>
        /// <param name="a">alpha alpha 成分（不透明度）</param>
        public Material(string name, Color color, float a)
            : this(name, color.R / 255.0f, color.G / 255.0f, color.B / 255.0f, a, defaultAmbient, defaultDiffuse, defaultSpecular, defaultEmission, defaultShininess)
        {
        }

        /// <summary>
        /// マテリアルを定義する色の成分（red, green, blue を float 値に変換したもの）と
        /// 材料の反射係数とテクスチャを指定して、マテリアル名マテリアルで初期化します。
        /// </summary>
        /// <param name="name">マテリアル名</param>
        /// <param name="r">red 成分</param> 
        /// <param name="g">green 成分</param>
        /// <param name="b">blue 成分</param>
        /// <param name="a">alpha 成分（不透明度）</param>
        /// <param name="amb">ambient 係数</param> 
        /// <param name="diff">diffuse 係数</param>
        /// <param name="spec">specular 係数</param>
        /// <param name="emi">emission 係数</param>
        /// <param name="shin">shininess 係数</param>
        /// <param name="texture">テクスチャ</param>
        public Material(string name, float r, float g, float b, float a, float amb, float diff, float spec, float emi, float shin, Texture2D texture)
        {
            // The same ordering rules apply here as in the constructor without a texture. The
            // Color overloads divide each byte channel by 255, so 128 becomes about 0.502. They
            // ignore Color.A; alpha comes only from a.
            this.name = name;
            color = new float[] { r, g, b, a };
            AmbientRate = amb;
            DiffuseRate = diff;
            SpecularRate = spec;
            EmissionRate = emi;
            Alpha = a;
            this.shininess = shin;
            // The texture is kept by reference, not copied. Null is allowed and makes BindTexture
            // turn texturing off.
            this.texture = texture;
        }

        /// <summary>
        ///  マテリアルを定義する色の成分（red, green, blue を float 値に変換したもの）と
        /// 材料の反射係数とテクスチャを指定して、マテリアル名マテリアルで初期化します。
        /// </summary>
        /// <param name="name">マテリアル名</param>
        /// <param name="color">color 成分（red, green, blue を float 値に変換したもの）</param> 
        /// <param name="a">alpha 成分（不透明度）</param>
        /// <param name="amb">ambient 係数</param> 
        /// <param name="diff">diffuse 係数</param>
        /// <param name="spec">specular 係数</param>
        /// <param name="emi">emission 係数</param>
        /// <param name="shin">shininess 係数</param>
        /// <param name="texture">テクスチャ</param>
        public Material(string name, Color color, float a, float amb, float diff, float spec, float emi, float shin, Texture2D texture)
            : this(name, color.R / 255.0f, color.G / 255.0f, color.B / 255.0f, a, amb, diff, spec, emi, shin, texture)
        {
        }

        /// <summary>
        ///  マテリアルを定義する色の成分（red, green, blue を float 値に変換したもの）と
        /// 材料の反射係数とテクスチャを指定して、マテリアル名マテリアルで初期化します。
        /// </summary>
        /// <param name="name">マテリアル名</param>
        /// <param name="color">color 成分（red, green, blue を float 値に変換したもの）</param> 
        /// <param name="a">alpha 成分（不透明度）</param>
        /// <param name="texture">テクスチャ</param>
        public Material(string name, Color color, float a, Texture2D texture)
            : this(name, color.R / 255.0f, color.G / 255.0f, color.B / 255.0f, a, defaultAmbient, defaultDiffuse, defaultSpecular, defaultEmission, defaultShininess, texture)
        {
        }

        /// <summary>
        /// マテリアルを定義する色の成分（red, green, blue を float 値に変換したもの）とアルファ値を指定して、マテリアル名マテリアルで初期化します。
        /// </summary>
        /// <param name="name">マテリアル名</param>
        /// <param name="r">red 成分</param>
        /// <param name="g">green 成分</param>
        /// <param name="b">blue 成分</param>
        /// <param name="a">alpha 成分（不透明度）</param>
        public Material(string name, float r, float g, float b, float a)
            : this(name, r, g, b, a, defaultAmbient, defaultDiffuse, defaultSpecular, defaultEmission, defaultShininess)
        {
        }

        /// <summary>
        /// マテリアルを定義する色の成分（red, green, blue を float 値に変換したもの）とアルファ値、テクスチャを指定して、マテリアル名マテリアルで初期化します。
        /// </summary>
        /// <param name="name">マテリアル名</param>
        /// <param name="r">red 成分</param>
        /// <param name="g">green 成分</param>
        /// <param name="b">blue 成分</param>
        /// <param name="a">alpha 成分（不透明度）</param>
        /// <param name="texture">テクスチャ</param>
        public Material(string name, float r, float g, float b, float a, Texture2D texture)
            : this(name, r, g, b, a, defaultAmbient, defaultDiffuse, defaultSpecular, defaultEmission, defaultShininess, texture)
        {

        }

        /// <summary>
        /// 材料の反射係数と、ビットマップを格納したファイル名を指定して、マテリアル名マテリアルで初期化します。
        /// </summary>
        /// <param name="name">マテリアル名</param>
        /// <param name="r">red 成分</param>
        /// <param name="g">green 成分</param>
        /// <param name="b">blue 成分</param>
        /// <param name="a">alpha 成分（不透明度）</param>
        /// <param name="amb">ambient 係数</param> 
        /// <param name="diff">diffuse 係数</param>
        /// <param name="spec">specular 係数</param>
        /// <param name="emi">emission 係数</param>
        /// <param name="shin">shininess 係数</param>
        /// <param name="textureFilePath">テクスチャファイルへのパス</param>
        /// <param name="buildMipmaps">MIP マップを設定するかどうかのフラグ</param>
        public Material(string name, float r, float g, float b, float a, float amb, float diff, float spec, float emi, float shin, string textureFilePath, bool buildMipmaps)
        {
            this.name = name;
            color = new float[] { r, g, b, a };
            AmbientRate = amb;
            DiffuseRate = diff;
            SpecularRate = spec;
            EmissionRate = emi;
            Alpha = a;
            this.shininess = shin;
            try
            {
                // The texture is loaded last, after all colors are set. If the Texture2D
                // constructor throws, the exception leaves this constructor and no Material is
                // returned.
                texture = new Texture2D(textureFilePath, buildMipmaps);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 材料の反射係数と、ビットマップを格納したファイル名を指定して、マテリアル名マテリアルで初期化します。
        /// </summary>
        /// <param name="name">マテリアル名</param>
        /// <param name="color">color 成分（red, green, blue を float 値に変換したもの）</param> 
        /// <param name="a">alpha 成分（不透明度）</param>
        /// <param name="amb">ambient 係数</param> 
        /// <param name="diff">diffuse 係数</param>
        /// <param name="spec">specular 係数</param>
        /// <param name="emi">emission 係数</param>
        /// <param name="shin">shininess 係数</param>
        /// <param name="textureFilePath">テクスチャファイルへのパス</param>
        /// <param name="buildMipmaps">MIP マップを設定するかどうかのフラグ</param>
        public Material(string name, Color color, float a, float amb, float diff, float spec, float emi, float shin, string textureFilePath, bool buildMipmaps)
            : this(name, color.R / 255.0f, color.G / 255.0f, color.B / 255.0f, a, amb, diff, spec, emi, shin, textureFilePath, buildMipmaps)
        {
        }

        /// <summary>
        /// 材料の反射係数と、ビットマップを格納したファイル名を指定して、マテリアル名マテリアルで初期化します。
        /// </summary>
        /// <param name="name">マテリアル名</param>
        /// <param name="color">color 成分（red, green, blue を float 値に変換したもの）</param>
        /// <param name="a">alpha 成分（不透明度）</param>
        /// <param name="textureFilePath">テクスチャファイルへのパス</param>
        /// <param name="buildMipmaps">MIP マップを設定するかどうかのフラグ</param>
        public Material(string name, Color color, float a, string textureFilePath, bool buildMipmaps)
            : this(name, color.R / 255.0f, color.G / 255.0f, color.B / 255.0f, a, defaultAmbient, defaultDiffuse, defaultSpecular, defaultEmission, defaultShininess, textureFilePath, buildMipmaps)
        {
        }

        #region 旧バージョンからの付属物
        /// <summary>
        /// 既定値のマテリアルで初期化します。
        /// </summary>
        internal Material() { }
        #endregion


        /// <summary>
        /// 空間光源光線 ambient の光線に対する反射比率を指定します。
        /// ambient 光線を反射しない対象（ゼロを指定）、
        /// ambient 光線を完全に反射する対象（1を指定）
        /// 初期値は (0.2, 0.2, 0.2)
        /// </summary>
        /// <param name="r">空間光源光線 ambient の光線対する反射の color の赤成分の対する反射比率を指定します。</param>
        /// <param name="g">空間光源光線 ambient の光線対する反射の color の緑成分の対する反射比率を指定します。</param>
        /// <param name="b">空間光源光線 ambient の光線対する反射の color の青成分の対する反射比率を指定します。</param>
        /// <param name="a">空間光源光線 ambient の光線対する反射の color の不透明度の対する反射比率を指定します。</param>
        public void SetAmbient(float r,float g,float b,float a)
        {
            // Writes the array directly and leaves ambientRate unchanged. A later AmbientRate,
            // Color or Alpha assignment overwrites these values.
            ambient[0] = r;
            ambient[1] = g;
            ambient[2] = b;
            ambient[3] = a;
        }

        /// <summary>
        /// ディフューズ光源光線 diffuse の光線対する反射の色対する反射比率を指定します。
        /// diffuse 光線を反射しない対象（ゼロを指定）、
        /// diffuse 光線を完全に反射する対象（1を指定）
        /// 初期値は (0.7, 0.7, 0.7)
        /// </summary>
        /// <param name="r">光源光線 diffuse の光線対する反射の color の赤成分の対する反射比率を指定します。</param>
        /// <param name="g">光源光線 diffuse の光線対する反射の color の緑成分の対する反射比率を指定します。</param>
        /// <param name="b">光源光線 diffuse の光線対する反射の color の青成分の対する反射比率を指定します。</param>
        /// <param name="a">光源光線 diffuse の光線対する反射の color の不透明度の対する反射比率を指定します。</param>
        public void SetDiffuse(float r, float g, float b, float a)
        {
            // As with SetAmbient, a later DiffuseRate, Color or Alpha assignment overwrites these
            // values, and diffuseRate itself is not updated.
            diffuse[0] = r;
            diffuse[1] = g;
            diffuse[2] = b;
            diffuse[3] = a;
        }

        /// <summary>
        /// スペキュラ光源光線 specular の光線対する反射の色対する反射比率を指定します。
        /// specular 光線を反射しない対象（ゼロを指定）、
        /// specular 光線を完全に反射する対象（1を指定）
        /// 初期値は (1.0, 1.0, 1.0)
        /// </summary>
        /// <param name="r">光源光線 specular の光線対する反射の color の赤成分の対する反射比率を指定します。</param>
        /// <param name="g">光源光線 specular の光線対する反射の color の緑成分の対する反射比率を指定します。</param>
        /// <param name="b">光源光線 specular の光線対する反射の color の青成分の対する反射比率を指定します。</param>
        /// <param name="a">光源光線 specular の光線対する反射の color の不透明度の対する反射比率を指定します。</param>
        public void SetSpecular(float r, float g, float b, float a)
        {
            // A later SpecularRate, Color or Alpha assignment overwrites these values, and
            // specularRate itself is not updated.
            specular[0] = r;
            specular[1] = g;
            specular[2] = b;
            specular[3] = a;
        }

        /// <summary>
        /// emission（放射光）の色を指定します。
        /// 初期値は (0.0, 0.0, 0.0)
        /// </summary>
        /// <param name="r">emission の color の赤成分を指定します。</param>
        /// <param name="g">emission の color の緑成分を指定します。</param>
        /// <param name="b">emission の color の青成分を指定します。</param>
        /// <param name="a">emission の color の不透明度を指定します。</param>
        public void SetEmission(float r, float g, float b, float a)
        {
            // A later EmissionRate, Color or Alpha assignment overwrites these values.
            emission[0] = r;
            emission[1] = g;
            emission[2] = b;
            emission[3] = a;
        }

        /// <summary>
        /// マテリアルを GL.Material と Gl.Color4 メソッドにより現在の描画に適用します。
        /// </summary>
        public void ApplyMaterials()
        {
            // Texturing is always turned off here, even when texture is set. The bool overload
            // binds it.
            GL.gl.Disable(GL.EnableCapability.TEXTURE_2D);
            // Sends the stored arrays as they are, so values from the Set methods take effect.
            // Front and back faces receive the same values.
            GL.gl.Color4(this.color);
            GL.gl.Material(GL.MaterialFace.FRONT_AND_BACK, GL.MaterialParameter.AMBIENT, ambient);
            GL.gl.Material(GL.MaterialFace.FRONT_AND_BACK, GL.MaterialParameter.DIFFUSE, diffuse);
            GL.gl.Material(GL.MaterialFace.FRONT_AND_BACK, GL.MaterialParameter.SPECULAR, specular);
            GL.gl.Material(GL.MaterialFace.FRONT_AND_BACK, GL.MaterialParameter.EMISSION, emission);
            GL.gl.Material(GL.MaterialFace.FRONT_AND_BACK, GL.MaterialParameter.SHININESS, shininess);
        }

        /// <summary>
        /// マテリアルを GL.Material と Gl.Color4 メソッドにより現在の描画に適用します。
        /// </summary>
        /// <param name="bindTexture">テクスチャを置くかどうかのフラグ</param>
        public void ApplyMaterials(bool bindTexture)
        {
            // Even with true, BindTexture disables texturing when no texture is set.
            if (bindTexture)
            {
                this.BindTexture();
            }
            else
            {
                GL.gl.Disable(GL.EnableCapability.TEXTURE_2D);
            }
            GL.gl.Color4(this.color);
            GL.gl.Material(GL.MaterialFace.FRONT_AND_BACK, GL.MaterialParameter.AMBIENT, ambient);
            GL.gl.Material(GL.MaterialFace.FRONT_AND_BACK, GL.MaterialParameter.DIFFUSE, diffuse);
            GL.gl.Material(GL.MaterialFace.FRONT_AND_BACK, GL.MaterialParameter.SPECULAR, specular);
            GL.gl.Material(GL.MaterialFace.FRONT_AND_BACK, GL.MaterialParameter.EMISSION, emission);
            GL.gl.Material(GL.MaterialFace.FRONT_AND_BACK, GL.MaterialParameter.SHININESS, shininess);
        }

        /// <summary>
        /// マテリアルを GL.Material と Gl.Color4 メソッドにより現在の描画に適用します。
        /// </summary>
        /// <param name="colorRGBA">適用するマテリアルの色を指定した R, G, B, A の値の配列です。</param>
        public void ApplyMaterials(float[] colorRGBA)
        {
            // Builds temporary arrays from the given color and the stored rates, and leaves the
            // material's own arrays, color and texture state unchanged. Here alpha and specular
            // are also multiplied, unlike in the rate setters. For example, colorRGBA (1, 0, 0, 1)
            // with ambientRate 0.5 and specularRate 1 gives ambient (0.5, 0, 0, 0.5) and specular
            // (1, 0, 0, 1). colorRGBA needs at least four values.
            float[] ambient = new float[] { colorRGBA[0] * ambientRate, colorRGBA[1] * ambientRate,
                                         colorRGBA[2] * ambientRate, colorRGBA[3] * ambientRate };
            float[] diffuse = new float[] { colorRGBA[0] * diffuseRate, colorRGBA[1] * diffuseRate,
                                         colorRGBA[2] * diffuseRate, colorRGBA[3] * diffuseRate };
            float[] specular = new float[] { colorRGBA[0] * specularRate, colorRGBA[1] * specularRate,
                                         colorRGBA[2] * specularRate, colorRGBA[3] * specularRate };
            float[] emission = new float[] { colorRGBA[0] * emissionRate, colorRGBA[1] * emissionRate,
                                         colorRGBA[2] * emissionRate, colorRGBA[3] * emissionRate };
            GL.gl.Color4(colorRGBA);
            GL.gl.Material(GL.MaterialFace.FRONT_AND_BACK, GL.MaterialParameter.AMBIENT, ambient);
            GL.gl.Material(GL.MaterialFace.FRONT_AND_BACK, GL.MaterialParameter.DIFFUSE, diffuse);
            GL.gl.Material(GL.MaterialFace.FRONT_AND_BACK, GL.MaterialParameter.SPECULAR, specular);
            GL.gl.Material(GL.MaterialFace.FRONT_AND_BACK, GL.MaterialParameter.EMISSION, emission);
            GL.gl.Material(GL.MaterialFace.FRONT_AND_BACK, GL.MaterialParameter.SHININESS, shininess);
        }

        /// <summary>
        /// マテリアルの色を Gl.Color4 メソッドにより現在の描画へ適用します。
        /// </summary> 
        public void ApplyColor()
        {
            // Only the color is sent; lighting parameters and texture state stay as they are.
            GL.gl.Color4(this.color);
        }

        /// <summary>
        /// マテリアルのテクスチャを bind して現在の描画へ適用します。
        /// テクスチャが設定されていない場合は、テクスチャ マッピングを無効にします。
        /// </summary>
        public void BindTexture()
        {
            // Both branches set TEXTURE_2D, so the state after this call depends only on whether
            // texture is null.
            if (this.texture != null)
            {
                GL.gl.Enable(GL.EnableCapability.TEXTURE_2D);
                this.texture.Bind();
            }
            else
            {
                GL.gl.Disable(GL.EnableCapability.TEXTURE_2D);
            }
        }

        /// <summary>
        /// このインスタンスのコピーを返します。
        /// </summary>
        /// <returns>コピー インスタンスを返します。</returns>
        public object Clone()
        {
            // The parameterless constructor's defaults are overwritten below. Fields are copied
            // directly, not through the properties, so arrays that differ from color times rate,
            // such as after SetAmbient, are kept exactly. Every array is copied, so edits to the
            // clone never reach this instance.
            Material clonedMaterial = new Material();
            // The suffix grows with each generation: cloning "A" twice gives "A_Clone_Clone".
            clonedMaterial.name = this.name + "_Clone";
            clonedMaterial.diffuse = (float[])this.diffuse.Clone();
            clonedMaterial.ambient = (float[])this.ambient.Clone();
            clonedMaterial.specular = (float[])this.specular.Clone();
            clonedMaterial.emission = (float[])this.emission.Clone();
            clonedMaterial.shininess = this.shininess;
            clonedMaterial.ambientRate = this.ambientRate;
            clonedMaterial.diffuseRate = this.diffuseRate;
            clonedMaterial.specularRate = this.specularRate;
            clonedMaterial.emissionRate = this.emissionRate;
            clonedMaterial.color = (float[])this.color.Clone();
            clonedMaterial.vertexColor = this.vertexColor;
            if (this.texture != null)
            {
                // The texture is duplicated through its own Clone. A null texture stays null.
                clonedMaterial.texture = (Texture2D)this.texture.Clone();
            }
            return clonedMaterial;
        }

        /// <summary>
        /// このインスタンスのコピーを返します。
        /// </summary>
        /// <param name="cloneTexture">テクスチャを親と共有するようにクローンを作成する場合は false を指定して、クローン インスタンスのテクスチャとして親と同じ参照を返します。</param>
        /// <param name="name">コピー インスタンスのマテリアル名にする文字列を指定します。</param>
        /// <returns>コピー インスタンスを返します。</returns>
        public Material Clone(bool cloneTexture, string name)
        {
            // Copies field by field like Clone(), but takes the name as given.
            Material clonedMaterial = new Material();
            clonedMaterial.name = name;
            clonedMaterial.diffuse = (float[])this.diffuse.Clone();
            clonedMaterial.ambient = (float[])this.ambient.Clone();
            clonedMaterial.specular = (float[])this.specular.Clone();
            clonedMaterial.emission = (float[])this.emission.Clone();
            clonedMaterial.shininess = this.shininess;
            clonedMaterial.ambientRate = this.ambientRate;
            clonedMaterial.diffuseRate = this.diffuseRate;
            clonedMaterial.specularRate = this.specularRate;
            clonedMaterial.emissionRate = this.emissionRate;
            clonedMaterial.color = (float[])this.color.Clone();
            clonedMaterial.vertexColor = this.vertexColor;
            if (this.texture != null)
            {
                // With false, both materials share one Texture2D instance, so changes to it appear
                // in both.
                if (cloneTexture)
                {
                    clonedMaterial.texture = (Texture2D)this.texture.Clone();
                }
                else
                {
                    clonedMaterial.texture = this.texture;
                }
            }
            return clonedMaterial;
        }

        /// <summary>
        /// マテリアル名を返します。
        /// </summary>
        /// <returns>マテリアル名。</returns>
        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// 白い色のマテリアル データを返します。
        /// </summary>
        public static Material GetWhiteDefaultMaterial()
        {
            // Each call returns a new instance built from the current static defaults. Changing
            // defaultAmbient and the others affects only materials created afterwards.
            return new Material("Default White", 1, 1, 1, 1, defaultAmbient, defaultDiffuse, defaultSpecular, defaultEmission, defaultShininess);
        }

        /// <summary>
        /// 赤い色のマテリアル データを返します。
        /// </summary>
        public static Material GetRedDefaultMaterial()
        {
            return new Material("Default Red", 1, 0, 0, 1, defaultAmbient, defaultDiffuse, defaultSpecular, defaultEmission, defaultShininess);
        }

        /// <summary>
        /// 緑色のマテリアル データを返します。
        /// </summary>
        public static Material GetGreenDefaultMaterial()
        {
            return new Material("Default Green", 0, 1, 0, 1, defaultAmbient, defaultDiffuse, defaultSpecular, defaultEmission, defaultShininess);
        }

        /// <summary>
        /// 青い色のマテリアル データを返します。
        /// </summary>
        public static Material GetBlueDefaultMaterial()
        {
            return new Material("Default Blue", 0, 0, 1, 1, defaultAmbient, defaultDiffuse, defaultSpecular, defaultEmission, defaultShininess);
        }
    }
}
