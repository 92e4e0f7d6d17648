/*
 * Tests PpmsService against a PPMS server from PpmsServer.Program.Open, which the constructor
 * starts on a free loopback port with the data of PpmsData.json and Dispose aborts. The tests
 * check the models built from the service's replies and the links between them, answers from the
 * cache once the server is closed, and how ComposeProductCode and Parse turn picks into a product
 * code and back. The constructor also points the settings at this run's folder and the service URL
 * at that server.
 */
using System;
using System.Linq;
using System.ServiceModel;
using MIDEVIO.BeltaRa.EPName.Controls;
using MIDEVIO.BeltaRa.EPName.Controls.Ini;
using MIDEVIO.BeltaRa.EPName.Controls.Models;
using MIDEVIO.BeltaRa.EPName.Controls.Services;
using Xunit;

// The tests share one settings file and the stand-in's service address.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MIDEVIO.Tests
{
    /// <summary>
    /// The controls part's picker logic against the PPMS stand-in, served on a loopback port.
    /// </summary>
    public class PpmsServiceTests : IDisposable
    {
        private readonly ServiceHost host;

        public PpmsServiceTests()
        {
            // Comes first so the ServiceUrl written below goes to this run's settings folder.
            SettingsTests.UseTestFolder();
            // Each test gets its own server on a new free port, loaded from PpmsData.json.
            string url = string.Format("http://127.0.0.1:{0}/ppms", WebServiceTests.FreePort());
            host = PpmsServer.Program.Open(url);
            SettingDB.ServiceUrl = url;
        }

        public void Dispose()
        {
            // Abort stops the host at once, and is used even after the first test has already
            // closed it.
            host.Abort();
        }

        [Fact]
        public void ModelsComeFromTheServiceAndAKeyAskedAgainFromTheCache()
        {
            PpmsService service = new PpmsService();
            Assert.Equal(new[] { "名片", "海报" }, service.GetCategories(1).Select(c => c.Name));
            Product product = service.GetProducts(1, 10).First();
            CraftGroup[] groups = service.GetCraftGroups(1, 10, 101).ToArray();

            Assert.Equal("铜版纸名片", product.Name);
            Assert.Equal(new[] { "1盒", "2盒", "5盒" }, product.NormalQuantityList.Select(q => q.Name));
            Assert.Equal("盒", product.LargeQuantityList[0].Unit);
            SizeItem size = product.SizeList[1];
            Assert.Equal(new[] { 90.0, 50.0 }, new[] { size.StandardWidth, size.StandardHeight });
            Assert.Equal(new[] { "2模", "4模" }, size.CellCountList.Select(c => c.Name));
            // The size's default cell count is one of the objects in its own list, not a copy.
            Assert.Same(size.CellCountList[1], size.DefCellCount);
            Assert.Same(product.CellCountList[0], product.SizeList[0].DefCellCount);
            Assert.Equal(new[] { "后加工", "包装" }, groups.Select(g => g.Name));
            CraftItem lamination = groups[0].CraftItemList[0];
            Assert.Equal(new[] { true, false }, groups[0].CraftItemList.Select(i => i.IsSelected));
            Assert.Same(groups[0], lamination.Parent);
            Assert.Same(lamination, lamination.CraftValueList[1].Parent);
            Assert.False(groups[1].CraftItemList[0].CanUnSelected);
            // "841 x 1189" has a space around its separator, so it gives no standard size.
            Assert.Equal(0.0, service.GetProducts(1, 20)[1].SizeList[1].StandardWidth);

            // From here the server is gone: keys asked above still answer from the service's
            // cache, while city 2, never asked, goes to the network and throws.
            host.Close();

            Assert.Equal(2, service.GetCategories(1).Count);
            Assert.Equal("铜版纸名片", service.GetProducts(1, 10).First().Name);
            Assert.Equal(3, service.GetCraftGroups(1, 10, 101).Sum(g => g.CraftItemList.Count));
            Assert.ThrowsAny<CommunicationException>(() => service.GetCategories(2));
        }

        [Fact]
        public void ComposedCodeParsesBackIntoThePicksAndCraftValues()
        {
            PpmsService service = new PpmsService();
            Category category = service.GetCategories(1)[0];
            Product product = service.GetProducts(1, category.ID)[0];
            CraftItem[] items = service.GetCraftGroups(1, category.ID, product.ID).SelectMany(g => g.CraftItemList).ToArray();
            foreach (CraftItem item in items)
            {
                item.SelectedCraftValue = item.CraftValueList.Last();
            }
            SizeItem size = product.SizeList[1];
            object[] picks = { category, product, product.PaperList[1], size, product.LargeQuantityList[0], product.FaceTypeList[1], size.CellCountList[1], product.PieceCountList[1] };

            // items[0] is in the first group and items[2] in the second, since the first holds two
            // items; their selected values end the code.
            string code = PpmsService.ComposeProductCode(picks, new[] { items[0].Parent, items[2].Parent });
            // Three more underscore parts are appended after the code, and parsing still recovers
            // every pick.
            ParseResult result = service.Parse(1, code + "_某公司_内容_1");

            // Parts follow the picks' order, category first, then the craft values: 90x50 is the
            // size, 50盒 the quantity, 哑膜 and 袋装 the crafts.
            Assert.Equal("名片_铜版纸名片_350g铜版纸_90x50_50盒_双面_4模_2款_哑膜_袋装", code);
            // A null pick adds no part, so only the category and the one craft value remain.
            Assert.Equal("名片_哑膜", PpmsService.ComposeProductCode(new object[] { category, null }, new[] { items[0].Parent }));
            Assert.Equal(picks, new object[] { result.Category, result.Product, result.PaperItem, result.SizeItem, result.Quantity, result.FaceType, result.CellCount, result.PieceCount });
            Assert.Equal(new[] { "哑膜", "袋装" }, result.CraftValueList.Select(v => v.Name));
            Assert.True(result.Success);
            Assert.Empty(result.Messages);
            Assert.False(result.IsRoughPart);
        }

        [Fact]
        public void NameMissingPartsGivesTheirMessagesAndIsRoughPart()
        {
            PpmsService service = new PpmsService();

            // 90x54 has no cell counts of its own, so 1模 is found in the product's.
            ParseResult rough = service.Parse(1, "名片_铜版纸名片_90x54_1盒_1模");
            // Matches no category, so each of the eight parts gets a message, yet the result is
            // not rough.
            ParseResult none = service.Parse(1, "其他_文件");

            Assert.Equal("1模", rough.CellCount.Name);
            Assert.Equal(new[] { "未能识别纸张", "未能识别面数", "未能识别件数" }, rough.Messages);
            Assert.True(rough.IsRoughPart);
            Assert.Equal(8, none.Messages.Count);
            Assert.False(none.IsRoughPart);
            // 90x50 has its own cell counts, 2模 and 4模, so 1模 is not found there and the product's
            // list is not consulted.
            Assert.Null(service.Parse(1, "名片_铜版纸名片_90x50_1模").CellCount);
        }
    }
}
