/*
 * Implements an abstract scene-graph node that draws itself and then its children, recursively,
 * inside a pushed OpenGL matrix. Each node holds a Position transform, an optional display list
 * and a ModelCollection of children. Parent links stay in step through two paths. The collection's
 * Add, Insert and indexer assign each model's Parent when autoSetParent is on, which the
 * constructor turns on. The Parent setter detaches the model from its old owner's collection and
 * then rechecks the tree for loops and depth. DrawScene builds the display list lazily on first
 * draw and raises events around each step. The search, move, flatten and clone helpers walk the
 * tree depth-first in collection order.
 */
using System; 
using GLSharp;
using System.Runtime.CompilerServices;

namespace IXLEZA
{
	public abstract class Model :  System.ICloneable
	{
		public abstract void Draw(); 

		/// <summary>
		/// プロパティ name のバックアップフィールド
		/// </summary>
		protected string name = "Model - No Name";
		/// <summary>
		/// プロパティ visible のバックアップフィールド
		/// </summary>
		protected bool visible = true;
		/// <summary>
		/// Position クラスのインスタンス
		/// </summary>
		public Position position = new Position();
		/// <summary>
		/// プロパティ displayListEnabled のバックアップフィールド
		/// </summary>
		protected bool displayListEnabled = true;

		/// <summary>
		/// Written into the GL lighting state by DrawScene just before this model's matrix is
		/// pushed, so each model sets its own lighting and children do not inherit it; selection
		/// drawing ignores it and forces lighting off.
		/// </summary>
		public bool lighting=false;
		
		/// <summary>
		///	子モデルを格納するコレクション
		/// </summary>
		protected ModelCollection children = new ModelCollection();
		/// <summary>
		/// ディスプレイリストのフィールド
		/// </summary>
		protected GLSharp.DisplayList displayList;
		/// <summary>
		/// 親モデルのフィールド
		/// </summary>
		protected Model parent;
		/// <summary>
		/// モデルを隠すかどうか
		/// </summary>
		protected bool carrier=false;

		/// <summary>
		/// モデルの階層を表す
		/// </summary>
		protected int depth=0;

		/// <summary>
		/// モデルの名前を取得または設定します。
		/// </summary>
		public virtual string Name
		{
			get
			{
				// Returns a new string with the same characters; lookups by name compare strings
				// by value, so the copy still matches.
				return new string(name.ToCharArray());
			}
			set
			{
				name = value;
			}
		}
		/// <summary>
		/// ディスプレイリストオブジェクトが作成されているかどうかを取得します。
		/// </summary>
		public virtual bool Listed
		{
			get
			{
				// Becomes true once GenList has created the list; clones start with a null list,
				// so they report false until their first draw.
				if(displayList!=null)
					return true;
				else
					return false;
			}
		}
		/// <summary>
		///モデルを表示するかどうかを取得または設定します。
		/// </summary>
		public virtual bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				visible = value;
			}
		}
		/// <summary>
		/// ディスプレイリストを取得します。
		/// </summary>
		public virtual GLSharp.DisplayList DisplayList
		{
			get
			{
				return displayList;
			}
		}
		/// <summary>
		///モデルの描画にディスプレイリストを使用するかどうかを取得または設定します。
		/// </summary>
		public virtual bool DisplayListEnabled
		{
			get
			{
				return displayListEnabled;
			}
			set
			{
				displayListEnabled = value;
			}
		}
		/// <summary>
		/// 子モデルを格納するコレクションを取得します。
		/// </summary>
		public ModelCollection Children
		{
			get
			{
				return children;
			}
			set
			{
				// Assigning the collection's Parent runs the Model.Parent setter on each contained
				// model, so every one is reparented to this model, checked for loops and given a
				// new depth.
				children = value;
				children.Parent = this;
			}
		}
		/// <summary>
		/// 親モデルを取得または設定します。
		/// </summary>
		public Model Parent
		{
			get
			{
				return parent;
			}
			set
			{
				// Removing through the collection re-enters this setter with null via RemoveAt; at
				// that point the model is no longer in the collection, so the inner call only
				// clears parent before the outer call assigns the new value.
				if(parent != null)
				{
					if(parent.children.Contains(this))
					{
						parent.children.Remove(this);
					}
				}
				// Setting parent alone does not add this model to the new parent's children;
				// ModelCollection.Add and the indexer set the value after they have stored the
				// model.
				parent = value;
				CheckStructAndDepth();
			}
		}
		/// <summary>
		/// モデルを隠すかどうかを取得または設定します。
		/// </summary>
		public virtual bool Carrier
		{
			get
			{
				return carrier;
			}
			set
			{
				carrier = value;
			}
		}

		/// <summary>
		/// モデルの階層
		/// </summary>
		public int GetDepth()
		{
			// Recomputes depth from the root each time and caches it: a root gives 0, its child 1,
			// a grandchild 2.
			if(parent != null)
				depth = parent.GetDepth() +1 ;
			else
				depth = 0;
			return depth;
		}

		/// <summary>
		/// モデルの階層構造に問題がないかをチェックし、各モデルの階層の深さをセットする
		/// </summary>
		private void CheckStructAndDepth()
		{
			// The upward check runs first so that a loop is rejected before depth is recomputed;
			// otherwise GetDepth would recurse around the loop without end.
			CheckUpParent(this);
			GetDepth();
			CheckDownChildrensDepth(this);
		}

		/// <summary>
		/// モデルの階層構造に問題がないかをチェックする。(上方向)
		/// </summary>
		private void CheckUpParent(Model sender)
		{
			// Walks the ancestor chain comparing each ancestor with the model whose parent just
			// changed; meeting it again means the chain loops back, so an exception is thrown.
			if(parent != null)
			{
				if(parent == sender)
				{
					throw new System.Exception("モデルの階層構造がループしています。 : "+ sender.ToString());
				}
				else
					parent.CheckUpParent(sender);
			}
		}

		/// <summary>
		/// モデルの階層構造に問題がないかをチェックする。(下方向)
		/// </summary>
		private void CheckDownChildrensDepth(Model sender)
		{
			// Pushes depth downward, one level per generation: a model at depth 2 gives its
			// children 3 and their children 4; finding the changed model among its own descendants
			// means a loop.
			foreach(Model m in children)
			{
				if(m == sender)
				{
					throw new System.Exception("モデルの階層構造がループしています。 : " + sender.ToString());
				}
				else
				{
					m.depth = this.depth +1;
					m.CheckDownChildrensDepth(sender);
				}
			}
		}

		/// <summary>
		/// Model クラスの新しいインスタンスを初期化します。
		/// </summary>
		public Model()
		{
			// With autoSetParent on, adding, inserting or setting a model through the collection
			// makes this model its Parent.
			children.autoSetParent = true;
			children.Parent=this;
		}

		/// <summary>
		/// glPushMatrix()によって新規に作られたかレントマトリクススタックの最上部のマトリクスにこのオブジェクトのPositionインスタンスを適用します。
		/// 拡張するとき、継承クラスでglPushMatrix()を呼び出さないようにして下さい。
		/// </summary>
		public virtual void ApplyPosition()
		{
			// Changes the matrix that is current on the stack; DrawScene pushes before calling, so
			// the change is undone by its PopMatrix.
			position.ApplyPosition();
			OnPositionApplied();
		}

		/// <summary>
		///ApplyPositionメソッドの実行後に発生します。
		/// </summary>
		public event ModelEventHandler PositionApplied;
		/// <summary>
		/// PositionAppliedイベントを発生させます。
		/// </summary>
		public virtual void OnPositionApplied()
		{
			if(PositionApplied != null)
				PositionApplied(this);
		}

		/// <summary>
		///　ディスプレイリストをグローバルコンテキストの現在のGraphicsDeviceのハンドルから作成します。
		/// </summary>
		public virtual void GenList()
		{
			// Does nothing when display lists are disabled or the model is a carrier; the first
			// call creates the list from this model, and later calls regenerate the same object.
			if(displayListEnabled && !carrier)
			{
				if(displayList == null)

					displayList = new GLSharp.DisplayList(this);
				else
					displayList.ReGenList(this);
			}
		}
		
		/// <summary>
		/// ディスプレイリストを呼び出す。
		/// </summary>
		public virtual void CallList()
		{
			// When lists are disabled or the model is a carrier, nothing is drawn and no event
			// fires; otherwise GenList must have run first, which DrawScene ensures through its
			// Listed check.
			if(displayListEnabled && !carrier)
			{
				if(displayList != null)
				{
					displayList.CallList();
					OnDisplayListCalled();
				}
				else
				{
					throw new System.Exception("ディスプレイリストが作成されていません。リストを作成してから呼び出しを行ってください｡\r\n"
						+"ディスプレイリストの作成は、GenListメソッドで行います。");
				}
			}
		}

		/// <summary>
		/// ディスプレイリストを再作成する。子モデルのディスプレイリストも再作成する。
		/// </summary>
		public void ReGenListWithChildren()
		{
			// Regenerates in pre-order: this model first, then each child's subtree in collection
			// order.
			GenList();
			Model child;
			for(int i=0; i<children.Count;i++)
			{
				child =children[i];
				child.ReGenListWithChildren();
			}
		}

		/// <summary>
		/// CallListメソッドの実行後に発生します。
		/// </summary>
		public event ModelEventHandler DisplayListCalled;
		/// <summary>
		/// DisplayListCalledイベントを発生させます。
		/// </summary>
		public virtual void OnDisplayListCalled()
		{
			if(DisplayListCalled != null)
				DisplayListCalled(this);
		}

		/// <summary>
		/// このモデルの描画が終了した直後に発生します。
		/// </summary>
		public event ModelEventHandler ModelDrawn;
		/// <summary>
		/// ModelDrawnイベントを発生させます。
		/// </summary>
		public virtual void OnModelDrawn()
		{
			if(ModelDrawn != null)
				ModelDrawn(this);
		}

		/// <summary>
		/// このオブジェクトのinline関数Model.Draw()が実行される直前に発生します。
		/// </summary>
		public event ModelEventHandler PreDrawModel;
		/// <summary>
		/// PreDrawModelイベントを発生させます。
		/// </summary>
		public virtual void OnPreDrawModel()
		{
			if(PreDrawModel != null)
				PreDrawModel(this);
		}

		/// <summary>
		/// DrawSceneメソッドの実行が開始された直後に発生するイベントです。
		/// </summary>
		public event ModelEventHandler PreDrawScene;
		/// <summary>
		/// PreDrawSceneイベントを発生させます。
		/// </summary>
		public virtual void OnPreDrawScene()
		{
			if(PreDrawScene != null)
				PreDrawScene(this);
		}
		/// <summary>
		/// DrawSceneメソッドの実行が終了した直後に発生するイベントです。
		/// </summary>
		public event ModelEventHandler SceneDrawn;
		/// <summary>
		/// SceneDrawnイベントを発生させます。
		/// </summary>
		public virtual void OnSceneDrawn()
		{
			if(SceneDrawn != null)
				SceneDrawn(this);
		}
		
		/// <summary>
		///  自身のモデルの描画を、子モデルの描画を奥行き順に再帰的に呼出して描画します。
		/// </summary>
		public virtual void DrawScene()
		{

			// The order is: PreDrawScene, lazy list build, lighting, push, position, PreDrawModel,
			// own geometry, ModelDrawn, children, pop, then SceneDrawn.
			OnPreDrawScene();
			if(!Listed && DisplayListEnabled)
			{
				GenList();
			}
			GL.gl.LightingEnabled = this.lighting;
			GL.gl.PushMatrix();
				ApplyPosition();
				OnPreDrawModel();
				// A hidden or carrier model still applies its position, raises its events and
				// draws its children; only its own geometry is skipped.
				if(Visible && !carrier)
				{
					if(DisplayListEnabled)
					{
						CallList();
					}
					else
					{
						Draw();
					}
				}
				OnModelDrawn();
				// Children are drawn before PopMatrix, so each child's Position is applied on top
				// of this model's transform.
				DrawChildren();
			GL.gl.PopMatrix();
			OnSceneDrawn();
		}

		/// <summary>
		/// Same drawing order as DrawScene, but it tags each model with a selection name; name is
		/// passed by reference, so numbering continues across the whole tree.
		/// </summary>
		protected internal virtual void DrawSceneForSelectionMode(ref uint name)
		{
			// Post-increment gives this model the current value and the next model the following
			// one. For example, starting at 1, a root with children A (which has child A1) and B
			// gets root 1, A 2, A1 3, B 4.
			GL.gl.LoadName(name++);
			OnPreDrawScene();
			if(!Listed && DisplayListEnabled)
			{
				GenList();
			}
			// Lighting is forced off here regardless of the lighting field.
			GL.gl.LightingEnabled = false;
			GL.gl.PushMatrix();
				ApplyPosition();
				OnPreDrawModel();
					if(Visible && !carrier)
					{
						if(DisplayListEnabled)
						{
							CallList();
						}
						else
						{
							Draw();
						}
					}
				OnModelDrawn();
				foreach(Model child in children)
				{
					child.DrawSceneForSelectionMode(ref name);
				}
				// DrawChildren is not used on this path, so the ChildrenDrawn event is raised here
				// directly.
				OnChildrenDrawn();
			GL.gl.PopMatrix();
			OnSceneDrawn();
		}

		/// <summary>
		/// 保持している子モデルの描画を奥行き順に再帰的に呼び出して描画します｡
		/// </summary>
		public virtual void DrawChildren()
		{
			foreach(Model child in children)
			{
				child.DrawScene();
			}
			OnChildrenDrawn();
		}

		/// <summary>
		/// 子モデルの描画が終了した直後に発生します。
		/// </summary>
		public event ModelEventHandler ChildrenDrawn;
		/// <summary>
		/// ChildrenDrawnイベントを発生させます。
		/// </summary>
		public virtual void OnChildrenDrawn()
		{
			if(ChildrenDrawn != null)
				ChildrenDrawn(this);
		}

		/// <summary>
		/// モデルの名前を文字列で返します。
		/// </summary>
		public override string ToString()
		{
			return name;
		}

		public delegate void ApplyToChild<ArgumentType>(Model child, ArgumentType argument);
		/// <summary>
		/// 保持しているすべての子オブジェクトに処理を適用する
		/// </summary>
		public virtual void ForEachOfChildren< ArgumentType>(ApplyToChild< ArgumentType> method, ArgumentType argument)
		{
			// The method is applied to this model first, then to every descendant in pre-order, so
			// the starting model is included.
			method(this, argument);
			for(int i=0; i<children.Count; i++)
			{
				children[i].ForEachOfChildren<ArgumentType>(method, argument);
			}
		}

		/// <summary>
		/// 保持しているすべての子オブジェクトの中から、指定された名前のオブジェクトを検索します。
		/// </summary>
		/// <param name="name">子オブジェクトの名前。"ParentName.ChildName.TargetName"のように指定します。子オブジェクトが単体の場合"InstanceName"のように指定します。</param>
		/// <returns>検索の結果見つかったオブジェクトを返します｡</returns>
		public virtual Model FindChild(string name)
		{
			
			if(name == null)
				throw new System.ArgumentNullException("name", "引数がnullです。");
			// Splits at the first dot only, so "A.B.C" gives "A" and "B.C"; the rest is resolved
			// one level at a time by recursion.
			string[] names = name.Split(new char[]{'.'}, 2);
			Model model = null;
			// A first segment that matches this model's own name resolves the rest from here. For
			// example, on Root, "Root.Arm.Hand" looks up "Arm.Hand" from Root, then "Hand" from
			// Arm.
			if(names[0] == this.name)
			{
				model = this;
				if(names.Length == 1)
				{
					return this;
				}
			}
			else
			{
				// Looks only at direct children, taking the first one with that name; null when
				// none matches.
				model = children[names[0]];
			}
			// Once the first segment has matched, a failure further down the path returns null
			// without trying other subtrees.
			if(model != null && names.Length >1)
			{
				model = model.FindChild(names[1]);
			}
			else if(model == null)
			{
				// If the first segment matched nothing at this level, the whole path is retried
				// inside each child's subtree, depth-first, and the first hit wins.
				foreach(Model m in children)
				{
					model = m.FindChild(name);
					if(model != null)
						break;
				}
			}
			return model;

		}

		/// <summary>
		/// 保持しているすべての子オブジェクトの中から、指定された数値の順番目の子オブジェクトを検索します。
		/// </summary>
		/// <param name="n">整数型の数値｡</param>
		/// <returns>検索の結果見つかったオブジェクトを返します｡見つからない場合は、nullを返します。</returns>
		private Model FindChildPrivate(ref int n)
		{
			// n is the pre-order index with this model at 0. For example, for a root with children
			// A (which has child A1) and B, the order is root 0, A 1, A1 2, B 3. An index past the
			// end returns null.
			if(n < 0)
				return null;
			if(n == 0)	
				return this;
			Model model = null;
			// The counter is shared by reference, so every visited node lowers it once and
			// siblings continue from where the previous subtree left it.
			n--;
			for(int i=0; i<children.Count;i++)
			{
				model = children[i].FindChildPrivate(ref n);
				if(model != null)
					break;
			}
			return model;
		}

		public Model FindChild(int n)
		{
			// A copy is passed so that the caller's n is not consumed by the countdown.
			int i = n;
			return FindChildPrivate(ref i);

		}

		/// <summary>
		/// 指定された名前の親オブジェクトを再帰的に検索し返します。
		/// </summary>
		/// <param name="childName">検索する子オブジェクトの名前。</param>
		/// <returns>検索の結果、最上位の親モデルを見つけた場合は、そのインスタンスを返します｡</returns>
		public Model FindParent(string childName)
		{
			if(childName == null)
				throw new System.ArgumentNullException("childName", "引数がnullです。");
			Model parent = null;
			int i = -1;
			// Returns the model whose own children hold a child of that name, searching this level
			// first and then each subtree depth-first; this model's own name is never tested, so
			// null comes back if only it matches.
			i = children.IndexOf(childName);
			if(i != -1)
			{
				parent = this;
				return parent;
			}
			if(i == -1)
			{
				
				foreach(Model m in children)
				{
					parent = m.FindParent(childName);
					if(parent != null)
						break;
				}
			}
			return parent;
		}

		
		/// <summary>
		/// 指定された子オブジェクトを再帰的に検索し、親モデルのインスタンスを返します。
		/// </summary>
		/// <param name="child">検索する子オブジェクトのインスタンス</param>
		/// <returns>検索の結果、最上位の親モデルを見つけた場合は、そのインスタンスを返します｡</returns>
		public Model FindParent(Model child)
		{
			if(child == null)
				throw new System.ArgumentNullException("child", "引数がnullです。");
			Model parent = null;
			int i = -1;
			// Same search as the name overload, but it matches the child by reference.
			i = children.IndexOf(child);
			if(i != -1)
			{
				parent = this;
				return parent;
			}
			if(i == -1)
			{
				
				foreach(Model m in children)
				{
					parent = m.FindParent(child);
					if(parent != null)
						break;
				}
			}
			return parent;
		}
		
		/// <summary>
		/// 子オブジェクトを移動します。
		/// </summary>
		/// <param name="targetName">移動する子オブジェクトの名前。</param>
		/// <param name="destination">移動先の親オブジェクトのモデル。</param>
		public void MoveChild(string targetName, Model destination)
		{
			// The target is resolved from its owner, so a plain name finds that owner's direct
			// child. The checks then reject a null destination, a name that is not found, and a
			// target that is the destination itself.
			Model tmp = FindParent(targetName);
			Model target = tmp != null ? tmp.FindChild(targetName) : null;
			if(destination == null)
				throw new System.ArgumentNullException("destination", "移動先のモデルがnullです。");
			if(tmp == null)
				throw new System.ArgumentException(
					"このモデルの子モデルではありません。", "targetName");
			if(target == destination)
				throw new System.ArgumentException(" 引数 \"targetName\" と \"destination\" で指定されたオブジェクトが同一です。");
			// Removal nulls the target's Parent through RemoveAt; Add then assigns destination as
			// Parent through its loop check, which throws if destination lies inside the target's
			// own subtree.
			target.Parent.children.Remove(target);
			destination.children.Add(target);
		}

		/// <summary>
		/// 子オブジェクトを移動します。
		/// </summary>
		/// <param name="target">移動する子オブジェクト。</param>
		/// <param name="destination">移動先の親オブジェクトのモデル。</param>
		public void MoveChild(Model target, Model destination)
		{
			// A null target makes FindParent throw ArgumentNullException before the destination is
			// checked.
			Model tmp = FindParent(target);
			if(destination == null)
				throw new System.ArgumentNullException("destination", "移動先のモデルがnullです。");
			if(tmp == null)
				throw new System.ArgumentException(
					"このモデルの子モデルではありません。", "target");
			if(target == destination)
				throw new System.ArgumentException(" 引数 \"targetName\" と \"destination\" で指定されたオブジェクトが同一です。");
			target.Parent.children.Remove(target);
			destination.children.Add(target);
		}

		/// <summary>
		/// 子オブジェクトをコレクション内から削除します。
		/// </summary>
		/// <param name="targetName">削除する子オブジェクトの名前。</param>
		public void RemoveChild(string targetName)
		{
			// The name follows FindChild's dotted-path rules, so the target may be nested at any
			// depth; it is removed from its own parent's collection, not necessarily this one.
			Model target = FindChild(targetName);
			if(target == null)
				throw new System.ArgumentException(
					"このモデルの子モデルではありません。", "targetName");
			target.parent.children.Remove(target);
		}

		/// <summary>
		/// 子オブジェクトをコレクション内から削除します。
		/// </summary>
		/// <param name="target">削除する子オブジェクトのインスタンス。</param>
		public void RemoveChild(Model target)
		{
			// Removes the target from whatever model is its parent, even one outside this tree;
			// RemoveAt then clears its Parent.
			target.parent.children.Remove(target);
		}

		/// <summary>
		/// 新しい子モデルを付加します。
		/// </summary>
		/// <param name="newChild">付加する子モデル</param>
		public void AddChild(Model newChild)
		{
			// Parent is set to this model by the collection, because the constructor turned
			// autoSetParent on.
			children.Add(newChild);
		}

		/// <summary>
		/// 指定したモデルに新しい子モデルを付加します。
		/// </summary>
		/// <param name="newChild">付加する子モデル</param>
		/// <param name="parentName">子モデルを付加する親モデルの名前</param>
		public void AddChild(Model newChild, string parentName)
		{
			// parentName follows FindChild's rules, so it may name this model itself or any
			// descendant.
			Model parent = FindChild(parentName);
			if(parent == null)
				throw new System.ArgumentException(
					"このモデルの子モデルではありません。", "parentName");
			parent.children.Add(newChild);
		}

		/// <summary>
		/// このオブジェクトと子モデルのオブジェクトをModel配列にして返します。
		/// </summary>
		public Model[] ToModelArray()
		{
			// Produces pre-order, with this model first and each child's subtree following in
			// collection order; the array is reallocated and copied once per child.
			Model[] list = new Model[]{this};
			
			for(int i=0; i<children.Count; i++)
			{
				Model [] childrenArray = children[i].ToModelArray();
				Model[] tmp = list;
				list = new Model[tmp.Length + childrenArray.Length];
				tmp.CopyTo(list, 0);
				childrenArray.CopyTo(list, tmp.Length);
			}

			return list;
		}

		/// <summary>
		/// このオブジェクトと子モデルのオブジェクトをModelジェネリックリスト　にして返します。
		/// </summary>
		public System.Collections.Generic.List<Model> ToModelList()
		{
			// Same pre-order as ToModelArray, built with AddRange instead of repeated array
			// copies.
			System.Collections.Generic.List<Model> list = new System.Collections.Generic.List<Model>();
			list.Add(this);
			
			for(int i=0; i<children.Count; i++)
			{
				System.Collections.Generic.List<Model> childrenList = children[i].ToModelList();
				list.AddRange(childrenList);
			}

			return list;
		}

		/// <summary>
		/// 親オブジェクトの変換行列を積算した行列を返す。
		/// </summary>
		public float[] GetTransformMatrix()
		{
			// The result combines the ancestors' transforms only, not this model's own Position; a
			// root returns the identity matrix.
			if(parent == null )
				return Matrix.IdentityMatrix;

			float[] parentMatrix = parent.GetTransformMatrix();
			float[] parentPositionMatrix = parent.position.GetTransformMatrix();
			// Builds outward from the root. For C under B under A, the result is
			// GetMultiplied(GetMultiplied(I, A.position), B.position).
			return GLSharp.Matrix.GetMultiplied(parentMatrix, parentPositionMatrix);
		}

		
		#region クローン

		public virtual Object Clone()
		{
			// MemberwiseClone copies every field shallowly, including parent, flags and event
			// handlers. Name, position and display list are then replaced so that the clone
			// renames itself, moves on its own and builds its own list on its next draw.
			Model clone = (Model)this.MemberwiseClone();
			clone.name = name + "_Clone";
			clone.position = (GLSharp.Position)position.Clone();
			clone.displayList = null;
			// The new collection is owned by the clone, but it holds the same child instances,
			// whose Parent still points at the original.
			clone.children = (ModelCollection)children.Clone(clone);
			return clone;
		}
		public virtual Object Clone(bool cloneChildren)
		{
			Model clone = (Model)this.MemberwiseClone();
			clone.name = name + "_Clone";
			clone.position = (GLSharp.Position)position.Clone();
			clone.displayList = null;
			// With cloneChildren true, each child is cloned recursively with Clone(true) and
			// reparented to the clone; with false, this behaves like Clone().
			clone.children = (ModelCollection)children.Clone(clone, cloneChildren);
			return clone;
		}

		/// <summary>
		/// 選択 : meshはMeshModelの場合にボーン情報を複製するかどうかを表します。 childrenCollectionは子モデルのコレクションを複製するかどうかを、
		/// childrenCloneは子モデルの複製を複製するかどうかを表します。
		/// </summary>
		internal virtual Object Clone(bool mesh, bool childrenCollection, bool childrenClone)
		{
			Model clone = (Model)this.MemberwiseClone();
			clone.name = name + "_Clone";
			clone.position = (GLSharp.Position)position.Clone();
			clone.displayList = null;
			// With childrenCollection false the clone gets an empty child collection; with it
			// true, the children are first shared and then, if childrenClone is true, replaced one
			// by one with clones made with the same three flags.
			if(childrenCollection)
			{
				clone.children = (ModelCollection)children.Clone(clone);
				if(childrenClone)
				{
					for(int i=0; i<children.Count; i++)
					{
						if(children[i] is MeshModel)
						{
							clone.children[i] =
								(Model)((MeshModel)children[i]).Clone(mesh, childrenCollection, childrenClone);
						}
						else
						{
							clone.children[i] = (Model)children[i].Clone(
								mesh, childrenCollection, childrenClone);
						}					
					}
				}
			}
			else
			{
				clone.children = new ModelCollection(clone);
			}
			return clone;
		}

		
		#endregion

	}


}
