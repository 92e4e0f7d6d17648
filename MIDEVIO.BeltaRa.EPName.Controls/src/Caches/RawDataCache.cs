/*
 * Holds API results in memory as three two-level dictionaries: categories per city, products per
 * city and category, and crafts per string key, each inner dictionary keyed by the item's ID or
 * code. Set methods replace the whole contents under their key and Get methods read them back; a
 * Get returns null for a key never set but an empty array for one set with an empty array, so
 * callers can tell "not loaded" from "loaded with nothing".
 */
using System.Collections.Generic;
using System.Linq;
using MIDEVIO.BeltaRa.EPName.Controls.ApiPpms;
using System.Runtime.InteropServices;

namespace MIDEVIO.BeltaRa.EPName.Controls.Caches
{
	internal class RawDataCache
	{

		private Dictionary<string, Dictionary<string, CC_EPWebCategory>> CategoryCache;
		private Dictionary<string, Dictionary<string, ProductInfo>> ProductCache;
		private Dictionary<string, Dictionary<string, CraftsType>> CraftCache;

		public RawDataCache()
		{
			this.CategoryCache = new Dictionary<string, Dictionary<string, CC_EPWebCategory>>();
			this.ProductCache = new Dictionary<string, Dictionary<string, ProductInfo>>();
			this.CraftCache = new Dictionary<string, Dictionary<string, CraftsType>>();
		}

		public CC_EPWebCategory[] GetCategories(int cityID)
		{
			string key = string.Format(CategoryDictKey, cityID);
			if (this.CategoryCache.ContainsKey(key))
			{
				Dictionary<string, CC_EPWebCategory> dict = this.CategoryCache[key];
				if (dict != null)
				{
					// Values come out in Dictionary enumeration order, which is not promised to
					// match the order given to SetCategories.
					return dict.Select(m => m.Value).ToArray();
				}
				else
				{
					return null;
				}
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Returns null both when the city was never loaded and when the category ID is not among
		/// its entries.
		/// </summary>
		public CC_EPWebCategory GetCategory(int cityID, int categoryID)
		{
			string key = string.Format(CategoryDictKey, cityID);
			string dictKey = categoryID.ToString();
			if (this.CategoryCache.ContainsKey(key))
			{
				Dictionary<string, CC_EPWebCategory> dict = this.CategoryCache[key];
				if ((dict != null) && dict.ContainsKey(dictKey))
				{
					return dict[dictKey];
				}
				else
				{
					return null;
				}
			}
			else
			{
				return null;
			}
		}

		public ProductInfo[] GetProducts(int cityID, int categoryID)
		{
			// For cityID 5 and categoryID 7 the key is "5_7".
			string key = string.Format(ProductDictKey, cityID, categoryID);
			if (this.ProductCache.ContainsKey(key))
			{
				Dictionary<string, ProductInfo> dict = this.ProductCache[key];
				if (dict != null)
				{
					return dict.Select(m => m.Value).ToArray();
				}
				else
				{
					return null;
				}
			}
			else
			{
				return null;
			}
		}

		public ProductInfo GetProduct(int cityID, int categoryID, int productID)
		{
			string key = string.Format(ProductDictKey, cityID, categoryID);
			string dictKey = productID.ToString();
			if (this.ProductCache.ContainsKey(key))
			{
				Dictionary<string, ProductInfo> dict = this.ProductCache[key];
				if ((dict != null) && dict.ContainsKey(dictKey))
				{
					return dict[dictKey];
				}
				else
				{
					return null;
				}
			}
			else
			{
				return null;
			}
		}

		public CraftsType[] GetCrafts(int cityID, int categoryID, int productID)
		{
			// CraftDictKey uses only placeholder {2}, so the key is the product ID alone: city 5,
			// category 7, product 12 give "12".
			string key = string.Format(CraftDictKey, cityID, categoryID, productID);
			if (this.CraftCache.ContainsKey(key))
			{
				Dictionary<string, CraftsType> dict = this.CraftCache[key];
				if (dict != null)
				{
					return dict.Select(m => m.Value).ToArray();
				}
				else
				{
					return null;
				}
			}
			else
			{
				return null;
			}
		}

		public void SetCategories(int cityID, CC_EPWebCategory[] categories)
		{
			string key = string.Format(CategoryDictKey, cityID);
			Dictionary<string, CC_EPWebCategory> dict = null;
			// Creating the inner dictionary on first use guarantees the key exists, so the indexer
			// below cannot throw.
			if (!this.CategoryCache.ContainsKey(key))
			{
				dict = new Dictionary<string, CC_EPWebCategory>();
				this.CategoryCache.Add(key, dict);
			}
			dict = this.CategoryCache[key];
			// Clearing first makes the call a full replacement; entries absent from the new array
			// are dropped.
			dict.Clear();
			foreach (var rawData in categories)
			{
				// Add throws on a repeated Id_Int, and since the clear already ran, the city then
				// keeps only the entries added before the duplicate.
				dict.Add(rawData.Id_Int.ToString(), rawData);
			}
		}
		public void SetProducts(int cityID, int categoryID, ProductInfo[] products)
		{
			string key = string.Format(ProductDictKey, cityID, categoryID);
			Dictionary<string, ProductInfo> dict = null;
			if (!this.ProductCache.ContainsKey(key))
			{
				dict = new Dictionary<string, ProductInfo>();
				this.ProductCache.Add(key, dict);
			}
			dict = this.ProductCache[key];
			dict.Clear();
			foreach (var rawData in products)
			{
				dict.Add(rawData.Id.ToString(), rawData);
			}
		}
		public void SetCrafts(int cityID, int categoryID, int productID, CraftsType[] crafts)
		{
			string key = string.Format(CraftDictKey, cityID, categoryID, productID);
			Dictionary<string, CraftsType> dict = null;
			if (!this.CraftCache.ContainsKey(key))
			{
				dict = new Dictionary<string, CraftsType>();
				this.CraftCache.Add(key, dict);
			}
			dict = this.CraftCache[key];
			dict.Clear();
			foreach (var rawData in crafts)
			{
				// A repeated Code makes Add throw ArgumentException, and a null Code throws
				// ArgumentNullException.
				dict.Add(rawData.Code, rawData);
			}
		}

		#region Constant:GroupDictKey

		private const string CategoryDictKey = "{0}";
		private const string ProductDictKey = "{0}_{1}";
		private const string CraftDictKey = "{2}";
		#endregion

	}
}
