/*
 * Stores Model objects as a growable list over a plain array, which is reallocated on each add,
 * insert or removal. It implements both the generic and the non-generic IList. When autoSetParent
 * is on, adding, inserting or setting by index assigns the collection's Parent to the model, and
 * removal by index clears the model's Parent; Model relies on this to keep parent links and depths
 * correct. Non-generic members check the type and forward to the Model-typed members. The Clone
 * overloads copy the array into a new collection and can optionally clone each element.
 */
using System;

namespace IXLEZA
{
	/// <summary>
	/// Model を格納するコレクションです。
	/// </summary>
	public class ModelCollection : System.ICloneable, 
		System.Collections.Generic.IList<Model>, System.Collections.IList
	{
		/// <summary>
		/// The length is captured at construction and bounds the walk; elements are read through
		/// collection.models, so the current array is indexed each time.
		/// </summary>
		public class Enumerator : System.Collections.Generic.IEnumerator<Model>
		{
			private  int length;
			private ModelCollection collection;
			private int counter=-1;


			public Enumerator(ModelCollection collection)
			{
				this.collection=collection;
				length= collection.models.Length;
				counter=-1;			
			}

			public Model Current
			{
				get
				{
					// Before the first MoveNext, after the end, or after Dispose, this returns
					// null instead of throwing.
					if( counter < 0 || length <= counter)
					{
						return null;
					}
					return collection.models[counter];
				}
			}

			public void Dispose()
			{
				collection=null;
				length=0;
				counter=-1;
			}

			    object System.Collections.IEnumerator.Current
			{
				get
				{
					if( counter < 0 || length <= counter)
					{
						return null;
					}
					return collection.models[counter];
				}
			}

			public bool MoveNext()
			{
				// For two elements the counter goes -1→0 (true), 1 (true), 2 (false), and later
				// calls stay at 2 and return false; an empty collection returns false at once.
				if(length == 0) return false;
				if(counter<length) { counter++ ; }
				if( counter == length ) { return false; }
				return true;
			}
  
			public void Reset()
			{
				counter=-1;
			}
		}

		#region プロパティ

		/// <summary>
		/// このコレクションが配列に格納されているModelコレクションのリストを自動的に設定するかどうかを取得または設定します。
		/// </summary>
		public	bool			autoSetParent;

		private Model parent;
		/// <summary>
		/// このコレクションへ新しく追加されるModel、もしくはまだ含まれていないModelすべてに対しこのプロパティで設定したModelを
		/// Model.Parentによって親と認識させます。自己参照をする子オブジェクトが発生する可能性があるので、子オブジェクトでnullを指定するのは避けてください。
		/// </summary>
		public Model Parent
		{
			get
			{
				return parent;
			}
			// Runs Model.Parent on every element whatever autoSetParent is, so each one is
			// detached from its previous owner and checked for loops.
			set
			{
				parent = value;
				for(int i=0; i<models.Length; i++)
				{
					models[i].Parent = value;
				}
			}
		}

		#endregion

		/// <summary>
		/// Modelクラスの配列
		/// </summary>
		private Model[] models=new Model[0];
		
		public ModelCollection()
		{

			models=new Model[0];
		}


		public ModelCollection(Model parent)
		{

			models=new Model[0];
			this.parent = parent;
		}


		/// <summary>
		/// Model配列 で初期化
		/// </summary>
		public ModelCollection( Model[] models)
		{

			// The parent field is still null here, so each element's Parent is set to null, which
			// detaches it from any previous owner's collection.
			this.models = new Model[models.Length];

			for(int i=0; i < models.Length; i++)
			{
				this.models[i] = models[i];
				this.models[i].Parent = parent;
			}
		}

		/// <summary>
		/// Model配列 で初期化
		/// </summary>
		public ModelCollection(Model parent, Model[] models)
		{
			// The given array is used as-is, without a copy and without touching the elements'
			// Parent; autoSetParent keeps its default of false.
			this.models = models;
			this.parent = parent;
		}
		
		/// <summary>
		/// 指定した要素のインデックスを格納する
		/// </summary>
		/// <param name="model">検索する要素を指定します。</param>
		/// <returns>指定したオブジェクトのインデックス</returns>
		public int IndexOf(Model model)
		{
			for(int i=0; i < models.Length; i++)
			{
				// Compares references, so two distinct models with equal names are different
				// entries.
				if(models[i] == model)
				{	
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		///指定した要素のインデックスを格納する
		/// </summary>
		/// <param name="name">検索する要素に格納されている名前を指定します。</param>
		/// <returns>指定したオブジェクトのインデックス</returns>
		public int IndexOf(string name)
		{
			
			for(int i=0; i < models.Length; i++)
			{
				// Null entries are skipped and the first model with an equal name wins.
				if(models[i] !=null && models[i].Name == name)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// 新規のモデルを追加する
		/// </summary>
		/// <param name="model">追加するモデル</param>
		public void Add(Model model)
		{
			// The old array is evaluated as the source before the assignment replaces it. For
			// example, two elements are copied into a new three-element array, and the model goes
			// into index 2.
			models.CopyTo(models = new Model[models.Length+1], 0);
			models[models.Length-1] = model;
			if(autoSetParent) model.Parent = parent;
		}

		/// <summary>
		/// 新規のモデルを複数追加する
		/// </summary>
		/// <param name="model">追加するモデル配列</param>
		public void Add(Model[] model)
		{
			int j = models.Length;
			models.CopyTo(models = new Model[models.Length+model.Length], 0);	
			// i walks the new slots while k walks the source. For example, two existing models
			// plus three new ones fill indices 2 to 4 from source indices 0 to 2.
			for(int i=j, k=0; i < models.Length; i++, k++)
			{
				models[i] = model[k];
				if(autoSetParent) models[i].Parent = parent;
			}
		}
		
		/// <summary>
		/// 新規のモデルを複数追加する
		/// </summary>
		/// <param name="model">追加するModelCollection</param>
		public void Add(ModelCollection model)
		{
			int j = models.Length;
			models.CopyTo(models = new Model[models.Length+model.models.Length], 0);	
			for(int i=j, k=0; i < models.Length; i++, k++)
			{
				models[i] = model.models[k];
				if(autoSetParent) models[i].Parent = parent;
			}
		}

		/// <summary>
		/// モデルを指定したインデックスに挿入する
		/// </summary>
		/// <param name="index">挿入場所のインデックス</param>
		/// <param name="model">挿入するモデル</param>
		public void Insert(int index, Model model)
		{	
			// index may equal Count, which appends at the end.
			if( index < 0 ||  models.Length < index)
			{
				throw new System.ArgumentOutOfRangeException("index", "インデックスの範囲外です。");
			}
			Model[] tmp = new Model[models.Length];
			models.CopyTo(tmp, 0);
			models =new Model[models.Length+1];
			int i=0;
			for(i=0; i < index; i ++)
			{
				models[i] = tmp[i];
			}
			models[index] = model;
			
			for(i = index + 1; i < models.Length; i ++)
			{
				// Entries from index onward shift up by one. For example, inserting X at 1 into
				// [A,B,C] gives [A,X,B,C].
				models[i] = tmp[i-1];
			}
			if(autoSetParent) model.Parent = parent;
		}

		/// <summary>
		/// 指定されたインデックスにあるモデルを削除する
		/// </summary>
		/// <param name="index">削除するモデルのインデックス</param>
		public void RemoveAt(int index)
		{
			if( index < 0 ||  models.Length <= index)
			{
				throw new System.ArgumentOutOfRangeException("index", "インデックスの範囲外です。");
			}


			// The model is captured before the array is rebuilt, so its Parent can be cleared
			// after it is gone from the collection.
			Model model = models[index];

			Model[] tmp = new Model[models.Length];
			models.CopyTo(tmp, 0);
			models =new Model[models.Length-1];
			int i=0;
			for(i=0; i < index; i ++)
			{
				models[i] = tmp[i];
			}
			for( ; i < models.Length; i ++)
			{
				models[i] = tmp[i+1];
			}
			// Clearing Parent runs Model's setter, which no longer finds the model here, so it
			// only nulls the link and resets depth.
			if(model.Parent != null) model.Parent = null;
		}

		/// <summary>
		/// 指定したモデルを削除する
		/// </summary>
		/// <param name="model">削除するモデル</param>
		public void Remove(Model model)
		{
			int i = IndexOf(model);
			if(i == -1)
				throw new System.ArgumentException("指定されたモデルはこのコレクションに存在しません。", "model");

			RemoveAt(i);
		}

		/// <summary>
		/// 指定した名前を持ったモデルを削除する
		/// </summary>
		/// <param name="name">削除するモデルの名前</param>
		public void Remove(string name)
		{
			int i = IndexOf(name);
			if(i == -1)
				throw new System.ArgumentException("指定されたモデルはこのコレクションに存在しません。", "model");

			RemoveAt(i);
		}

		/// <summary>
		/// 指定されたインデックスのモデルとすべてのプロパティの値とを交換する
		/// </summary>
		/// <param name="index1">交換するModelのインデックス1</param>
		/// <param name="index2">交換するModelのインデックス2</param>
		public void Exchange(int index1, int index2)
		{
			if( index1 < 0 ||  models.Length <= index1)
			{
				throw new System.ArgumentOutOfRangeException("index1", "インデックスの範囲外です。");
			}
			if( index2 < 0 ||  models.Length <= index2)
			{
				throw new System.ArgumentOutOfRangeException("index2", "インデックスの範囲外です。");
			}
			// Only the positions of the two references are swapped; no Parent changes.
			Model model = models[index1];
			models[index1] = models[index2];
			models[index2] = model;
		}

		/// <summary>
		/// 配列内またはその一部の要素を、各要素を比較するコンパレータを使用して並べ替えます。
		/// </summary>
		/// <param name="index">並べ替える範囲の始点のインデックス。</param>
		/// <param name="length">並べ替える範囲に含める要素の数。</param>
		/// <param name="comparer">各要素を比較するときに使用するコンパレータ。または、各要素の標準コンパレータを使用する場合は null。</param>
		public void Sort(int index, int length, System.Collections.Generic.Comparer<Model> comparer)
		{
			System.Array.Sort(models, index, length, comparer);
		}

		/// <summary>
		/// 格納している要素を削除する
		/// </summary>
		public void Clear()
		{
			// The old array is dropped without changing the removed models' Parent.
			models = new Model[0];
		}

		/// <summary>
		/// コレクションの指定したインデックスの要素を取得または設定します。
		/// </summary>
		public Model this[int index]
		{
			get
			{
				if(index < 0 || models.Length<=index)
				{
					throw new System.ArgumentOutOfRangeException("index", "インデックスの範囲外です。");
				}
				return models[index];
			}
			set
			{
				if(index < 0 || models.Length<=index)
				{
					throw new System.ArgumentOutOfRangeException("index", "インデックスの範囲外です。");
				}
				// Parent is assigned before the value is stored; the model previously at this
				// index keeps its own Parent.
				if(autoSetParent) value.Parent = parent;
				models[index] = value;
			}
		}

		/// <summary>
		/// コレクションで指定された名前 を持っているModelを取得します。
		/// </summary>
		public Model this[string name]
		{
			get
			{
				// Returns the first model with that name, or null instead of throwing when none
				// matches.
				int i = IndexOf(name);
				if(i == -1)
					return null;
				return models[i];
			}
		}

		/// <summary>
		/// 配置されている要素の数を取得する
		/// </summary>
		public int Count
		{
			get
			{
				return models.Length;
			}
		}

		/// <summary>
		/// nullでない要素の数を取得する
		/// </summary>
		public int CountWithoutNull
		{
			get
			{
				int j = 0;
				for(int i=0; i<models.Length; i++)
				{
					// Null entries are still counted by Count, so this can be smaller.
					if(models[i]!=null) j++;
				}
				return j;
			}
		}

		/// <summary>
		/// IEnumeratorインターフェイスを返す
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator()
		{
			// foreach over a ModelCollection binds to this public method, so loops such as the
			// ones in Model receive each element as object and cast it.
			return new Enumerator(this);
		}

		/// <summary>
		/// Model配列に変換される
		/// </summary>
		public Model[] ToArray()
		{
			// A separate array is returned, so changing it does not affect the collection.
			Model[] array = new Model[models.Length];
			models.CopyTo(array, 0);
			return array;
		}

		/// <summary>
		/// このコレクションを複製します。
		/// </summary>
		public object Clone()
		{
			// The new collection shares the elements and the parent, but autoSetParent is false in
			// the copy.
			ModelCollection collection = new ModelCollection(parent, (Model[])models.Clone());
			
			return collection;
		}

		/// <summary>
		/// このコレクションを複製します。
		/// </summary>
		public object Clone(Model parent)
		{
			ModelCollection collection = new ModelCollection(parent, (Model[])models.Clone());
			return collection;
		}

		/// <summary>
		/// このコレクションを複製します。itemsCloneがtrueの場合は要素も複製します。
		/// </summary>
		public object Clone(Model parent, bool itemsClone)
		{
			if(itemsClone)
			{
				// Each element is deep-cloned through Clone(true), which recurses into its
				// children, and is then given the new owner as Parent.
				ModelCollection collection = new ModelCollection(parent);
				collection.models = new Model[models.Length];
				for(int i=0; i<models.Length; i++)
				{
					collection.models[i] = (Model)models[i].Clone(itemsClone);
					collection.models[i].Parent = parent;
				}
				return collection;
			}
			else
			{
				return Clone(parent);
			}
		}

		#region IList<Model> メンバ

		/// <summary>
		/// このコレクションに特定の要素が存在するかどうかを判断します。
		/// </summary>
		public bool Contains(Model item)
		{
			for(int i=0; i<models.Length; i++)
			{
				if(models[i] == item)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 特定のModel配列の全要素を、特定のインデックスから始まるModelコレクションに格納します。
		/// </summary>
		public void CopyTo(Model[] array, int arrayIndex)
		{
			// The target must have room from arrayIndex on. For example, with Count 3 and an array
			// of length 5, arrayIndex can be at most 2.
			if(array.Length < arrayIndex + Count)
			{
				throw new System.ArgumentException("このコレクションの要素数が、コピー先の arrayIndex から array の末尾までに格納できる数を超えています。");
			}
			for(int i=0; i<Count; ++i)
			{
				array[arrayIndex + i] = models[i];
			}
		}

		/// <summary>
		/// コレクションが読み取り専用かどうかを取得します。
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// 特定のオブジェクトをコレクションから削除します。
		/// </summary>
		bool System.Collections.Generic.ICollection<Model>.Remove(Model item)
		{
			// Unlike the public Remove, a missing item returns false instead of throwing.
			int i = IndexOf(item);
			if(i == -1)
				return false;
			RemoveAt(i);
			return true;
		}

		#endregion

		#region IEnumerable<Model> メンバ

		/// <summary>
		/// コレクションを反復処理する列挙子を返します。
		/// </summary>
		System.Collections.Generic.IEnumerator<Model> System.Collections.Generic.IEnumerable<Model>.GetEnumerator()
		{
			return new Enumerator(this);
		}

		#endregion

		#region ICollection メンバ

		/// <summary>
		/// Model配列にコピーします。
		/// </summary>
		/// <param name="array">コピーするModel要素</param>
		public void CopyTo(System.Array array, int index)
		{
			if(!(array is Model[]))
				throw new System.ArgumentException("arrayはModle[]型でなくてはなりません。");
			CopyTo((Model[])array, index);
		}
		/// <summary>
		/// GetEnumeratorメソッドからアクセスされるコレクションが同期化されたスレッドセーフなコレクションの場合は、 true; 
		/// GetEnumeratorメソッドからアクセスされるコレクションが同期化されたスレッドセーフなコレクションではない場合は、 それ以外の場合は、false。
		/// </summary>
		public bool IsSynchronized
		{
			get{ return false;}
		}

		/// <summary>
		/// スレッド セーフな操作を行うために使用できるオブジェクトを取得します。
		/// </summary>
		public object SyncRoot
		{
			get{ return null;}
		}

		#endregion

		#region IList メンバ

		/// <summary>
		/// Addが呼び出されたあと、追加されたModel要素のインデックスを取得します。
		/// </summary>
		/// <param name="value">追加する要素</param>
		/// <returns>追加した要素のインデックス</returns>
		public int Add(object value)
		{
			if(!(value is Model))
				throw new System.ArgumentException("valueの型が有効ではありません", "value");
			Add((Model)value);
			// Add always appends, so the new element's index is Count-1.
			return Count-1;
		}

		/// <summary>
		/// このコレクションに要素が含まれているかを確認します｡
		/// </summary>
		/// <param name="value">コレクションで検索するオブジェクト。</param>
		public bool Contains(object value)
		{
			if(!(value is Model))
				return false;
			return Contains((Model)value);
		}

		/// <summary>
		/// 指定した要素のインデックスを格納する
		/// </summary>
		/// <param name="value">検索する要素を指定します。</param>
		/// <returns>指定したオブジェクトのインデックス</returns>
		public int IndexOf(object value)
		{
			if(!(value is Model))
				return -1;
			return IndexOf((Model)value);
		}

		/// <summary>
		/// モデルを指定したインデックスに挿入する
		/// </summary>
		/// <param name="index">挿入場所のインデックス</param>
		/// <param name="value">挿入するモデル</param>
		public void Insert(int index, object value)
		{
			if(!(value is Model))
				throw new System.ArgumentException("valueの型が有効ではありません", "value");
			Insert(index, (Model)value);
		}

		/// <summary>
		/// 固定サイズの配列に格納されているかを取得します。
		/// </summary>
		public bool IsFixedSize
		{
			get{ return false;}
		}

		/// <summary>
		/// 特定のオブジェクトをコレクションから削除します。
		/// </summary>
		/// <param name="value">削除するオブジェクト</param>
		public void Remove(object value)
		{
			// A non-Model value is ignored silently, but a Model that is not in the collection
			// still throws through Remove(Model).
			if(value is Model)
				Remove((Model)value);
		}

		/// <summary>
		/// コレクションの指定したインデックスの要素を取得または設定します。
		/// </summary>
		object System.Collections.IList.this[int index]
		{
			get
			{
				return this[index];
			}
			set
			{
				// Only Model values are accepted; setting one goes through the typed indexer,
				// including its Parent assignment.
				if(value is Model)
					this[index] = (Model)value;
				else
					throw new System.ArgumentException("valueの型が有効ではありません", "value");
			}
		}

		#endregion
	}
}
