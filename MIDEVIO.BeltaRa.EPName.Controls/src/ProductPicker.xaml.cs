/*
 * Fills a chain of combo boxes from the shared PpmsService and keeps ProductCode in step with
 * them. CityID loads categories, a category loads products, a product fills the spec boxes and
 * craft groups, and a size swaps the cell counts. Each handler ends in UpdateProductCode, which
 * raises ProductCodeChanged only when the code text changes. Craft toggles arrive through
 * CraftSelectionChangedCommand and are copied into the CraftItem models.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MIDEVIO.BeltaRa.EPName.Controls.Models;
using MIDEVIO.BeltaRa.EPName.Controls.Services;

namespace MIDEVIO.BeltaRa.EPName.Controls
{
	/// <summary>
	/// 产品选择：类型、名称、纸张、尺寸、印量、面数、模数、件数及工艺。每一项选择都会重新加载其下各项的列表。
	/// </summary>
	[ComVisible(false)]
	public partial class ProductPicker : UserControl
	{
		/// <summary>
		/// Shared by all pickers, so its cache lives as long as the host.
		/// </summary>
		private static readonly PpmsService Service = new PpmsService();

		/// <summary>
		/// Executed by a CraftItemBoxItem whose selection or chosen value changed; the item is the
		/// command target.
		/// </summary>
		public static readonly RoutedCommand CraftSelectionChangedCommand = new RoutedCommand("CraftSelectionChanged", typeof(ProductPicker));

		/// <summary>
		/// Bubbles from the picker and is raised only by UpdateProductCode, after ProductCode has
		/// already been updated.
		/// </summary>
		public static readonly RoutedEvent ProductCodeChangedEvent = EventManager.RegisterRoutedEvent("ProductCodeChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ProductPicker));

		/// <summary>
		/// Raised after Parse, a product change or a craft toggle, even when no craft actually
		/// changed.
		/// </summary>
		public static readonly RoutedEvent CraftsChangedEvent = EventManager.RegisterRoutedEvent("CraftsChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ProductPicker));

		public event RoutedEventHandler ProductCodeChanged
		{
			add { AddHandler(ProductCodeChangedEvent, value); }
			remove { RemoveHandler(ProductCodeChangedEvent, value); }
		}

		public event RoutedEventHandler CraftsChanged
		{
			add { AddHandler(CraftsChangedEvent, value); }
			remove { RemoveHandler(CraftsChangedEvent, value); }
		}

		public ProductPicker()
		{
			this.InitializeComponent();
		}

		private int _cityID;
		/// <summary>
		/// Setting the city loads its categories.
		/// </summary>
		public int CityID
		{
			get { return _cityID; }
			set
			{
				_cityID = value;
				// Each set rebuilds the category list, even for the same city; the service's cache
				// spares a second web call.
				categoryBox.ItemsSource = Service.GetCategories(value);
			}
		}

		/// <summary>
		/// Null until the first UpdateProductCode. That first call always raises
		/// ProductCodeChanged, because even an empty code, with no picks, differs from null.
		/// </summary>
		public string ProductCode { get; private set; }

		/// <summary>
		/// Each Selected property is null when its box has no pick.
		/// </summary>
		public Category SelectedCategory { get { return categoryBox.SelectedItem as Category; } }
		public Product SelectedProduct { get { return productBox.SelectedItem as Product; } }
		public PaperItem SelectedPaper { get { return paperBox.SelectedItem as PaperItem; } }
		public SizeItem SelectedSize { get { return sizeBox.SelectedItem as SizeItem; } }
		public Quantity SelectedQuantity { get { return quantityBox.SelectedItem as Quantity; } }
		public FaceType SelectedFaceType { get { return faceTypeBox.SelectedItem as FaceType; } }
		public CellCount SelectedCellCount { get { return cellCountBox.SelectedItem as CellCount; } }
		public PieceCount SelectedPieceCount { get { return pieceCountBox.SelectedItem as PieceCount; } }

		private IEnumerable<CraftGroup> CraftGroups
		{
			get { return craftGroupBox.ItemsSource as IEnumerable<CraftGroup> ?? Enumerable.Empty<CraftGroup>(); }
		}

		/// <summary>
		/// Parses name and chooses the picks and craft values found, from the category down, since
		/// each pick reloads the lists below it.
		/// </summary>
		public ParseResult Parse(string name)
		{
			ParseResult result = Service.Parse(CityID, name);
			// Service.Parse builds its own model objects, separate from those in the boxes, so
			// Choose matches by Equals. A non-null pick that is not found in its box clears that
			// box.
			Choose(categoryBox, result.Category);
			Choose(productBox, result.Product);
			Choose(paperBox, result.PaperItem);
			Choose(sizeBox, result.SizeItem);
			Choose(quantityBox, result.Quantity);
			Choose(faceTypeBox, result.FaceType);
			// Chosen after size, because a size pick replaces the cell count list and selects its
			// default, which the parsed cell count then overrides.
			Choose(cellCountBox, result.CellCount);
			Choose(pieceCountBox, result.PieceCount);
			foreach (CraftValue value in result.CraftValueList)
			{
				// Only crafts of the groups now shown can match. Items the name does not mention
				// keep their current state, and nothing is unselected.
				foreach (CraftItem item in CraftGroups.SelectMany(group => group.CraftItemList).Where(item => item.Equals(value.Parent)))
				{
					item.IsSelected = true;
					item.SelectedCraftValue = item.CraftValueList.FirstOrDefault(v => v.Equals(value));
				}
			}
			RaiseEvent(new CraftsChangedEventArgs(CraftsChangedEvent, this));
			UpdateProductCode();
			return result;
		}

		private static void Choose(ComboBox box, object item)
		{
			if (item != null)
			{
				// FirstOrDefault gives null when no item is equal, which clears the selection.
				box.SelectedItem = box.Items.Cast<object>().FirstOrDefault(i => i.Equals(item));
			}
		}

		private void CategoryBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			Category category = SelectedCategory;
			productBox.ItemsSource = category == null ? null : Service.GetProducts(CityID, category.ID);
			UpdateProductCode();
		}

		/// <summary>
		/// A product fills the spec lists, quantities normal then large, and loads its crafts.
		/// </summary>
		private void ProductBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			Product product = SelectedProduct;
			paperBox.ItemsSource = product == null ? null : product.PaperList;
			sizeBox.ItemsSource = product == null ? null : product.SizeList;
			quantityBox.ItemsSource = product == null ? null : product.NormalQuantityList.Concat(product.LargeQuantityList).ToList();
			faceTypeBox.ItemsSource = product == null ? null : product.FaceTypeList;
			cellCountBox.ItemsSource = product == null ? null : product.CellCountList;
			pieceCountBox.ItemsSource = product == null ? null : product.PieceCountList;
			// Makes one web call for each product not yet cached for this city and category.
			craftGroupBox.ItemsSource = product == null ? null : Service.GetCraftGroups(CityID, product.CategoryID, product.ID);
			RaiseEvent(new CraftsChangedEventArgs(CraftsChangedEvent, this));
			UpdateProductCode();
		}

		/// <summary>
		/// A size offers its own cell counts, or the product's, and picks its default one.
		/// </summary>
		private void SizeBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			SizeItem size = SelectedSize;
			if (SelectedProduct != null)
			{
				// With no size picked, this is the product's own list.
				cellCountBox.ItemsSource = PpmsService.CellCountsOf(SelectedProduct, size);
			}
			if (size != null)
			{
				// DefCellCount was chosen from the CellCountsOf list for this product and size
				// when the product was built. A null default clears the pick.
				cellCountBox.SelectedItem = size.DefCellCount;
			}
			UpdateProductCode();
		}

		private void SpecBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			UpdateProductCode();
		}

		/// <summary>
		/// Copies the box item's selection and value to its craft; a craft that cannot be
		/// unselected is selected again.
		/// </summary>
		private void CraftSelectionChanged_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			CraftItemBoxItem box = e.OriginalSource as CraftItemBoxItem;
			CraftItem item = box == null ? null : box.DataContext as CraftItem;
			if (item == null)
			{
				return;
			}
			// The box is reselected, and the model, the code and the events are left untouched, so
			// such a craft stays selected.
			if (!box.IsSelected && !item.CanUnSelected)
			{
				box.IsSelected = true;
				return;
			}
			item.IsSelected = box.IsSelected;
			item.SelectedCraftValue = box.SelectedCraftValue;
			RaiseEvent(new CraftsChangedEventArgs(CraftsChangedEvent, this));
			UpdateProductCode();
		}

		private void UpdateProductCode()
		{
			// The array's order sets the order in the code, followed by craft values in group and
			// item order. Unset picks are left out, so if the category, product and one craft
			// value print as A, B and C, the code is A_B_C.
			string code = PpmsService.ComposeProductCode(new object[] { SelectedCategory, SelectedProduct, SelectedPaper, SelectedSize, SelectedQuantity, SelectedFaceType, SelectedCellCount, SelectedPieceCount }, CraftGroups);
			if (code != ProductCode)
			{
				ProductCode = code;
				RaiseEvent(new ProductCodeChangedEventArgs(ProductCodeChangedEvent, this));
			}
		}
	}
}
