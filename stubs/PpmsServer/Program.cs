// Stand-in for the PPMS web service, which cannot be reached from here. It serves IPpmsContract,
// compiled from the controls part, over BasicHttpBinding on a loopback URL, and answers each call
// from PpmsData.json beside it: categories keyed by city id, products by "city_category" and
// crafts by "city_category_product". An id the data does not hold gives an empty list.
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Text;
using System.Threading;
using MIDEVIO.BeltaRa.EPName.Controls.ApiPpms;
using MIDEVIO.BeltaRa.EPName.Controls.Services;
using Newtonsoft.Json;

namespace PpmsServer
{
    internal class PpmsTables
    {
        public Dictionary<string, CC_EPWebCategory[]> Categories = new Dictionary<string, CC_EPWebCategory[]>();
        public Dictionary<string, ProductInfo[]> Products = new Dictionary<string, ProductInfo[]>();
        public Dictionary<string, CraftsType[]> Crafts = new Dictionary<string, CraftsType[]>();
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    internal class PpmsStandIn : IPpmsContract
    {
        private readonly PpmsTables tables;

        public PpmsStandIn(PpmsTables tables)
        {
            this.tables = tables;
        }

        public CC_EPWebCategory[] GetCategoryList(int cityID)
        {
            return Find(tables.Categories, cityID.ToString());
        }

        public ProductInfo[] GetPrdouctList(int cityID, int categoryID)
        {
            return Find(tables.Products, string.Join("_", cityID, categoryID));
        }

        public CraftsType[] GetCraftList(int cityID, int categoryID, int productID)
        {
            return Find(tables.Crafts, string.Join("_", cityID, categoryID, productID));
        }

        private static T[] Find<T>(Dictionary<string, T[]> table, string key)
        {
            T[] found;
            return table.TryGetValue(key, out found) ? found : new T[0];
        }
    }

    public static class Program
    {
        public const string DefaultUrl = "http://127.0.0.1:8731/ppms";

        public static int Main(string[] args)
        {
            string url = args.Length > 0 ? args[0] : DefaultUrl;
            ServiceHost host = Open(url);
            Console.WriteLine("PPMS stand-in serving at {0}; press Enter to stop.", url);
            if (Console.ReadLine() == null)
            {
                // No console input (started in the background): serve until the process is stopped.
                Thread.Sleep(Timeout.Infinite);
            }
            host.Close();
            return 0;
        }

        /// <summary>
        /// Loads PpmsData.json from the program's folder and starts serving it at url.
        /// </summary>
        public static ServiceHost Open(string url)
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PpmsData.json");
            PpmsTables tables = JsonConvert.DeserializeObject<PpmsTables>(File.ReadAllText(file, Encoding.UTF8));
            ServiceHost host = new ServiceHost(new PpmsStandIn(tables));
            host.AddServiceEndpoint(typeof(IPpmsContract), new BasicHttpBinding(), url);
            host.Open();
            return host;
        }
    }
}
