/*
 * Tests the data helpers. These turn CSV rows into typed objects and keep a cache that builds each
 * CSV row only on its first lookup. They also read Lua table literals and JSON into Hashtables and
 * typed objects, copy fields between objects and parse enums with a fallback. Some assertions run
 * under de-DE through InCulture, where the decimal mark is a comma, to show that numbers still
 * parse the same.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Xunit;

public class DataTests
{
    /// <summary>
    /// The CSV tests fill these fields from columns of the same name; reward is filled only in the
    /// JSON test.
    /// </summary>
    public class Item
    {
        public int id;
        public string name;
        public float rate;
        public int[] costs;
        public Hashtable extra;
        public Reward reward;
    }

    public class Reward
    {
        public int gold;
        public string title;
        public int[] items;
    }

    /// <summary>
    /// The first row is skipped as a comment, and the header "id__int" still fills id. A doubled
    /// quote inside quotes becomes one quote. The C# escape gives a literal backslash-n, which is
    /// expected to turn into a newline. The second data row leaves id empty.
    /// </summary>
    const string Table =
        "comment row,,,,\n" +
        "id__int,name,rate,costs,extra\n" +
        "1,\"Sword, \"\"big\"\"\",1.5,\"{1,2}\",\"{a=1,b='x\\ty'}\"\n" +
        ",Shield\\nold,,,\n" +
        "3,Bow,2,,\n";

    [Fact]
    public void CsvRowsBecomeObjects()
    {
        // Three rows come out, and the header row doesn't become an object.
        var items = CSV.Deserialize<Item>(Table);
        Assert.Equal(3, items.Count);
        Assert.Equal(1, items[0].id);
        Assert.Equal("Sword, \"big\"", items[0].name);
        Assert.Equal(1.5f, items[0].rate);
        Assert.Equal(new[] { 1, 2 }, items[0].costs);
        Assert.Equal(1, items[0].extra["a"]);
        Assert.Equal("x\ty", items[0].extra["b"]);
        // An empty cell gives the field's zero, and the column goes on being read.
        Assert.Equal(0, items[1].id);
        Assert.Equal("Shield\nold", items[1].name);
        Assert.Equal(3, items[2].id);
        Assert.Equal(2f, items[2].rate);
        // An empty costs cell gives an empty array rather than null.
        Assert.Empty(items[2].costs);
        // A cell that fails to convert is skipped; the next row's cell in that column is read.
        var bad = CSV.Deserialize<Item>("c\nid,name\nx,A\n5,B\n");
        // The id "x" fails to convert, so that row keeps id 0 but still gets its name.
        Assert.Equal("A", bad[0].name);
        Assert.Equal(5, bad[1].id);
        // A decimal cell reads the same where the culture's decimal mark is a comma.
        Assert.Equal(1.5f, InCulture("de-DE", () => CSV.Deserialize<Item>(Table))[0].rate);
    }

    internal static T InCulture<T>(string name, Func<T> f)
    {
        // Swaps the current culture only for the call. The finally block restores it even if f
        // throws.
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo(name);
        try { return f(); }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void CsvDataCacheParsesARowOnItsFirstLookup()
    {
        var cache = new CsvDataCache<int, Item>();
        cache.Parse(new List<string>(Table.Split('\n')));
        // The row with an empty id has no key, so only 1 and 3 are listed.
        Assert.Equal(new[] { 1, 3 }, cache.GetAllKeys());
        var bow = cache[3];
        Assert.Equal("Bow", bow.name);
        Assert.Same(bow, cache[3]);
        // ClearData drops the built objects but keeps the keys, so the next lookup builds a new
        // object. A key with no row gives null.
        cache.ClearData();
        Assert.NotSame(bow, cache[3]);
        Assert.Null(cache[2]);
        Assert.True(cache.HasKey(1));
    }

    [Fact]
    public void LuaLiteralsAndJsonBecomeObjects()
    {
        // Whole numbers come out as int and the rest as double. A leading + is accepted, the key
        // [7] becomes the string "7", and true comes out as the string "true".
        var lua = (Hashtable)LuaParse2.ParseString("{gold=10, title=\"a\\nb\", items={4,+5}, [7]='x', f=-1.5e+2, ok=true}");
        Assert.Equal(10, lua["gold"]);
        Assert.Equal("a\nb", lua["title"]);
        Assert.Equal(new ArrayList { 4, 5 }, lua["items"]);
        Assert.Equal("x", lua["7"]);
        Assert.Equal(-150.0, lua["f"]);
        Assert.Equal(1.5, InCulture("de-DE", () => ((Hashtable)LuaParse2.ParseString("{f=1.5}"))["f"]));
        Assert.Equal("true", lua["ok"]);
        // Mixing positional and named entries in one table throws.
        Assert.Throws<Exception>(() => LuaParse2.ParseString("{1, a=2}"));

        // The ArrayList of ints is converted to the int[] field.
        var reward = ConvertUtils.ChangeType4Hashtable<Reward>(lua);
        Assert.Equal(10, reward.gold);
        Assert.Equal(new[] { 4, 5 }, reward.items);

        var item = (Item)ConvertUtils.ChangeType4Hashtable(
            MiniJSON.JsonDecode("{\"id\": 2, \"name\": \"q\\u00e9\", \"reward\": \"{\\\"gold\\\": 3, \\\"items\\\": [1]}\"}"), typeof(Item));
        Assert.Equal(2, item.id);
        Assert.Equal("qé", item.name);
        Assert.Equal(3, item.reward.gold);
        Assert.Equal(new[] { 1 }, item.reward.items);
        // A trailing comma or trailing text gives null instead of throwing.
        Assert.Null(MiniJSON.JsonDecode("{\"a\": 1,}"));
        Assert.Null(MiniJSON.JsonDecode("[1] x"));
    }

    public class PbInner { public int X { get; set; } }
    public class PbMsg { public int Id { get; set; } public int Day { get; set; } public string Name { get; set; } public PbInner Inner { get; set; } }
    public class DtoInner { public int X; }
    /// <summary>
    /// Dto uses fields with other types than PbMsg: a long Id, an enum Day, a Name with a default
    /// and an Inner already created.
    /// </summary>
    public class Dto { public long Id; public DayOfWeek Day { get; set; } public string Name = "keep"; public DtoInner Inner = new DtoInner(); }

    [Fact]
    public void CopyProbufFieldsConvertsSkipsNullsAndCopiesNestedMembers()
    {
        var msg = new PbMsg { Id = 7, Day = 5, Inner = new PbInner { X = 3 } };
        // Id 7 is widened to long and Day 5 becomes Friday. The null Name is skipped, so "keep"
        // stays, and Inner.X is copied into the existing DtoInner.
        var dto = ConvertUtils.CopyProbufFields(msg, new Dto());
        Assert.Equal(7L, dto.Id);
        Assert.Equal(DayOfWeek.Friday, dto.Day);
        Assert.Equal("keep", dto.Name);
        Assert.Equal(3, dto.Inner.X);

        // CopyFields copies references, so both objects share one Inner.
        var copy = ConvertUtils.CopyFields(dto, new Dto { Name = "old" });
        Assert.Same(dto.Inner, copy.Inner);
        Assert.Equal("keep", copy.Name);
        var ht = ConvertUtils.Object2Hashtable(new Dto { Id = 0, Name = null }, false);
        // Day is a property and appears in neither key list, so only fields are read. Without
        // zero-skipping, the null Name is still left out and Id 0 is kept.
        Assert.Equal(new[] { "Id", "Inner" }, new List<string>(Sorted(ht.Keys)));
        // With zeros skipped, only a zero number is left out; a string or class member is kept.
        Assert.Equal(new[] { "Inner", "Name" }, Sorted(ConvertUtils.Object2Hashtable(new Dto(), true).Keys));
    }

    static List<string> Sorted(ICollection keys) { var l = new List<string>(); foreach (string k in keys) l.Add(k); l.Sort(); return l; }

    [Fact]
    public void EnumUtilsFallsBackOnUnknownNames()
    {
        // Matching ignores case, and an unknown name returns the given default.
        Assert.Equal(DayOfWeek.Friday, EnumUtils.Parse("friday", DayOfWeek.Monday));
        Assert.Equal(DayOfWeek.Monday, EnumUtils.Parse("someday", DayOfWeek.Monday));
        Assert.Equal(DayOfWeek.Sunday, EnumUtils.ToObject(typeof(DayOfWeek), 0));
        // For a type that isn't an enum, the value comes back unchanged.
        Assert.Equal(5, EnumUtils.ToObject(typeof(int), 5));
    }
}
