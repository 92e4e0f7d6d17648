using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using MIDEVIO.BeltaRa.EPName.Controls.ApiPpms;
using MIDEVIO.BeltaRa.EPName.Controls.Caches;
using MIDEVIO.BeltaRa.EPName.Controls.Models;

namespace MIDEVIO.BeltaRa.EPName.Controls.Services
{
	/// <summary>
	/// Behind the product picker: loads categories, products and crafts from the PPMS web service,
	/// asking it only for keys its RawDataCache does not hold, turns them into Models, composes the
	/// product code and parses a name back into picks. Public, as Mono cannot honour the
	/// InternalsVisibleTo of an assembly that also carries WPF's ThemeInfo, so the tests reach it.
	/// </summary>
	[ComVisible(false)]
	public class PpmsService
	{
		/// <summary>
		/// The names of the eight picks, as the save dialog names them.
		/// </summary>
		private static readonly string[] PickNames = { "类型", "名称", "纸张", "尺寸", "印量", "面数", "模数", "件数" };

		private readonly RawDataCache cache = new RawDataCache();

		public List<Category> GetCategories(int cityID)
		{
			CC_EPWebCategory[] categories = cache.GetCategories(cityID);
			if (categories == null)
			{
				categories = Call(client => client.GetCategoryList(cityID));
				cache.SetCategories(cityID, categories);
			}
			return categories.Select(category => new Category() { ID = category.Id_Int, Name = category.Name }).ToList();
		}

		public List<Product> GetProducts(int cityID, int categoryID)
		{
			ProductInfo[] products = cache.GetProducts(cityID, categoryID);
			if (products == null)
			{
				products = Call(client => client.GetPrdouctList(cityID, categoryID));
				cache.SetProducts(cityID, categoryID, products);
			}
			return products.Select(product => ToProduct(categoryID, product)).ToList();
		}

		/// <summary>
		/// One group per craft group code, in the order the crafts come; each item starts selected
		/// when it is selected by default.
		/// </summary>
		public List<CraftGroup> GetCraftGroups(int cityID, int categoryID, int productID)
		{
			CraftsType[] crafts = cache.GetCrafts(cityID, categoryID, productID);
			if (crafts == null)
			{
				crafts = Call(client => client.GetCraftList(cityID, categoryID, productID));
				cache.SetCrafts(cityID, categoryID, productID, crafts);
			}
			List<CraftGroup> groups = new List<CraftGroup>();
			foreach (CraftsType craft in crafts)
			{
				CraftGroup group = groups.FirstOrDefault(g => g.Code == craft.GroupCode);
				if (group == null)
				{
					group = new CraftGroup() { Code = craft.GroupCode, Name = craft.GroupName };
					groups.Add(group);
				}
				CraftItem item = new CraftItem()
				{
					Code = craft.Code,
					Name = craft.Name,
					DefSelected = craft.DefSelected,
					CanUnSelected = craft.CanUnSelected,
					IsSelected = craft.DefSelected,
					Parent = group
				};
				foreach (CraftsValue value in Each(craft.ValueList))
				{
					item.CraftValueList.Add(new CraftValue() { Code = value.Code, Name = value.Name, DefSelected = value.DefSelected, Parent = item });
				}
				group.CraftItemList.Add(item);
			}
			return groups;
		}

		/// <summary>
		/// The cell counts a size offers: its own when it has any, else the product's.
		/// </summary>
		public static ObservableCollection<CellCount> CellCountsOf(Product product, SizeItem size)
		{
			return size != null && size.CellCountList.Count > 0 ? size.CellCountList : product.CellCountList;
		}

		/// <summary>
		/// The names of the picks that are set, then the chosen value of each selected craft item,
		/// joined with '_'.
		/// </summary>
		public static string ComposeProductCode(IEnumerable<object> picks, IEnumerable<CraftGroup> crafts)
		{
			IEnumerable<object> values = (crafts ?? Enumerable.Empty<CraftGroup>())
				.SelectMany(group => group.CraftItemList)
				.Where(item => item.IsSelected)
				.Select(item => item.SelectedCraftValue);
			return string.Join("_", picks.Concat(values).Where(part => part != null && !string.IsNullOrEmpty(part.ToString())));
		}

		/// <summary>
		/// Splits name on '_' and finds each pick among the lists it depends on, by the models' own
		/// Equals(string), so the parts may stand in any order among other text.
		/// </summary>
		public ParseResult Parse(int cityID, string name)
		{
			string[] parts = (name ?? string.Empty).Split('_');
			ParseResult result = new ParseResult();
			result.Category = Find(GetCategories(cityID), parts);
			if (result.Category != null)
			{
				result.Product = Find(GetProducts(cityID, result.Category.ID), parts);
			}
			Product product = result.Product;
			if (product != null)
			{
				result.PaperItem = Find(product.PaperList, parts);
				result.SizeItem = Find(product.SizeList, parts);
				result.Quantity = Find(product.NormalQuantityList.Concat(product.LargeQuantityList), parts);
				result.FaceType = Find(product.FaceTypeList, parts);
				result.CellCount = Find(CellCountsOf(product, result.SizeItem), parts);
				result.PieceCount = Find(product.PieceCountList, parts);
				result.CraftValueList.AddRange(GetCraftGroups(cityID, product.CategoryID, product.ID)
					.SelectMany(group => group.CraftItemList)
					.SelectMany(item => item.CraftValueList)
					.Where(value => parts.Any(part => value.Equals(part))));
			}
			object[] picks = { result.Category, result.Product, result.PaperItem, result.SizeItem, result.Quantity, result.FaceType, result.CellCount, result.PieceCount };
			for (int i = 0; i < picks.Length; i++)
			{
				if (picks[i] == null)
				{
					result.Messages.Add(string.Format("未能识别{0}", PickNames[i]));
				}
			}
			result.IsRoughPart = result.Messages.Count > 0 && result.Messages.Count < picks.Length;
			return result;
		}

		private static T Find<T>(IEnumerable<T> items, string[] parts) where T : class
		{
			return items.FirstOrDefault(item => parts.Any(part => item.Equals(part)));
		}

		private static Product ToProduct(int categoryID, ProductInfo info)
		{
			Product product = new Product() { ID = info.Id, CategoryID = categoryID, Name = info.Name, Unit = info.Unit };
			foreach (ProductSpec spec in Each(info.PaperList))
			{
				product.PaperList.Add(new PaperItem() { Name = spec.Name });
			}
			foreach (ProductSpec spec in Each(info.NormalQuantityList))
			{
				product.NormalQuantityList.Add(new Quantity() { Name = spec.Name, Number = spec.Number, Unit = spec.Unit });
			}
			foreach (ProductSpec spec in Each(info.LargeQuantityList))
			{
				product.LargeQuantityList.Add(new Quantity() { Name = spec.Name, Number = spec.Number, Unit = spec.Unit });
			}
			foreach (ProductSpec spec in Each(info.FaceTypeList))
			{
				product.FaceTypeList.Add(new FaceType() { Name = spec.Name });
			}
			foreach (ProductSpec spec in Each(info.CellCountList))
			{
				product.CellCountList.Add(new CellCount() { Name = spec.Name, Number = spec.Number });
			}
			foreach (ProductSpec spec in Each(info.PieceCountList))
			{
				product.PieceCountList.Add(new PieceCount() { Name = spec.Name, Number = spec.Number });
			}
			foreach (ProductSize spec in Each(info.SizeList))
			{
				SizeItem size = new SizeItem() { Name = spec.Name, StandardSize = spec.StandardSize };
				foreach (ProductSpec cellCount in Each(spec.CellCountList))
				{
					size.CellCountList.Add(new CellCount() { Name = cellCount.Name, Number = cellCount.Number });
				}
				size.DefCellCount = CellCountsOf(product, size).FirstOrDefault(cellCount => cellCount.Equals(spec.DefCellCount));
				product.SizeList.Add(size);
			}
			return product;
		}

		/// <summary>
		/// A list the service left out arrives as null.
		/// </summary>
		private static T[] Each<T>(T[] items)
		{
			return items ?? new T[0];
		}

		private static T Call<T>(Func<IPpmsContract, T> call)
		{
			PpmsClient client = new PpmsClient();
			try
			{
				T result = call(client);
				client.Close();
				return result;
			}
			catch
			{
				client.Abort();
				throw;
			}
		}
	}
}
