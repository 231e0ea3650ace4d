// Data of the stand-in game server: the billing products, the valid coupon codes and the asset
// names in each of the five bundles (named as StartMain's find* methods look them up).
using System.Collections.Generic;
using System.Linq;

namespace StandInServer
{
    public class ProductRow
    {
        public int product_idx { get; set; }
        public string product_id { get; set; }
        public int product_cost { get; set; }
        public int product_give_cash { get; set; }
        public int product_bonus { get; set; }
    }

    public static class ServerData
    {
        /// <summary>The six products, in the order of FenrivikBilling.eInApp.</summary>
        public static readonly ProductRow[] Products =
        {
            new ProductRow { product_idx = 1, product_id = "gold_10000", product_cost = 120, product_give_cash = 10000, product_bonus = 0 },
            new ProductRow { product_idx = 2, product_id = "gold_30000", product_cost = 360, product_give_cash = 30000, product_bonus = 3000 },
            new ProductRow { product_idx = 3, product_id = "gold_50000", product_cost = 600, product_give_cash = 50000, product_bonus = 7000 },
            new ProductRow { product_idx = 4, product_id = "gold_110000", product_cost = 1200, product_give_cash = 110000, product_bonus = 20000 },
            new ProductRow { product_idx = 5, product_id = "package_1", product_cost = 960, product_give_cash = 0, product_bonus = 0 },
            new ProductRow { product_idx = 6, product_id = "package_2", product_cost = 480, product_give_cash = 30000, product_bonus = 0 },
        };

        /// <summary>The coupon codes that are valid (each once per user).</summary>
        public static readonly HashSet<string> CouponCodes = new HashSet<string> { "WELCOME2016", "SPRING2016", "THANKYOU" };

        static IEnumerable<int> Range(int from, int to) { return Enumerable.Range(from, to - from + 1); }

        /// <summary>The asset paths in each bundle, by bundle name.</summary>
        public static readonly Dictionary<string, string[]> Bundles = new Dictionary<string, string[]>
        {
            { "background", new[] { "bg_school", "bg_classroom", "bg_street", "bg_park", "bg_room", "bg_festival", "bg_beach" }
                .Select(n => "assets/background/" + n + ".png").ToArray() },
            { "everyday", Range(1, 7).SelectMany(n => Range(0, 4).Select(p => "assets/everyday/cut_" + n + "_" + p + ".png")).ToArray() },
            { "illust", Range(1, 6).SelectMany(n => new[] { "date_1", "date_2", "end_1", "end_2" }.Select(k => "assets/illust/illust_b" + n + "_" + k + ".png")).ToArray() },
            { "minicut", Range(1, 6).SelectMany(n => Range(1, 6).Select(k => "assets/minicut/minicut_b" + n + "_" + k + ".png"))
                .Concat(new[] { "assets/minicut/minicut_n_1.png" }).ToArray() },
            { "sound", new[] { "00_main", "01_myroom", "02_date", "03_story", "04_festival", "coin", "step", "dice", "se_intro", "se_door", "se_bell" }
                .Select(n => "assets/sound/" + n + ".mp3").ToArray() },
        };
    }
}
