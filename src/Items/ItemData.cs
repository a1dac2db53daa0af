/*
 * Defines an item id wrapper and a serializable item record. It also provides a ScriptableObject
 * database that is loaded once from Resources and searched by uid.
 */
using UnityEngine;

namespace Hundred.Items
{
	[System.Serializable]
	public struct ItemId
	{
		[SerializeField]
		int uid; // Item Index.

		public ItemId(int value)
		{
			uid = value;
		}

		public int Uid { get { return uid; } }
	}

	[System.Serializable]
	public class Item
	{
		public int uid;

		public Sprite sprite;

		//Is stackable into one slot
		public bool stackable;

		public string timeless;

		public string name;

		public string description;

		/// <summary>
		/// An id of -1 marks "no item".
		/// </summary>
		public static ItemId None = new ItemId(-1);
	};

	public class ItemDataBase : ScriptableObject
	{
		private static ItemDataBase instance;

		public Item[] list;

		//Static accessor
		public static ItemDataBase Get()
		{
			//Remember, cache ScriptableObject refernce!
			if (instance == null)
			{
				// The asset is loaded on the first call and cached in the static field. If it is
				// missing, an exception is thrown.
				instance = Resources.Load<ItemDataBase>("Items.DataBase");
				if (instance == null)
				{
					throw new System.Exception("Add a <ItemDataBase> to resources!");
				}
			}

			return instance;
		}

		//By Uid
		public Item Get( ItemId uid )
		{
			// The search is linear and the first matching uid wins. An unknown id throws instead
			// of returning null.
			for (int i = 0, n = list.Length; i < n; ++i)
			{
				if (list[i].uid.Equals(uid.Uid))
				{
					return list[i];
				}
			}

			throw new System.Exception($"Add item with id \"{uid.Uid.ToString()}\" to database.");
		}
	}
}
