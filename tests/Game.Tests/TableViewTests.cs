/*
 * Drives a UITableView through Lua scripts and checks the Lua globals they set. The checks cover
 * how data rows get cells, how rows are selected, dimmed and disabled, and how clicks, presses and
 * drags are handled. They also cover scrolling by position or by JumpTo over engine frames. Each
 * test resets the engine loop and hands a fresh NewTable to Run as tv, and the last one sets text
 * on a TextMeshPro label the same way.
 */
using Spark;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static LuaTests;

public class TableViewTests
{
	// A 100x120 table view at the origin with a 40 high cell template (three rows in view) and an
	// 80 high one named "big".
	static UITableView NewTable()
	{
		GameObject go = new GameObject("list", typeof(RectTransform));
		((RectTransform)go.transform).sizeDelta = new Vector2(100, 120);
		Template(go, "cell", 40);
		Template(go, "big", 80);
		return go.AddComponent<UITableView>();
	}

	static void Template(GameObject table, string name, float height)
	{
		GameObject cell = new GameObject(name, typeof(RectTransform));
		((RectTransform)cell.transform).sizeDelta = new Vector2(100, height);
		// Passing false keeps the 100 by height size and local placement as given, instead of
		// adjusting them to keep a world position.
		cell.transform.SetParent(table.transform, false);
	}

	[Fact]
	public void RowsFillCellsInViewAndRemovalAndClearUpdateCount()
	{
		EngineLoop.Reset();
		// With 40 high rows in a 120 high view only rows 0 to 2 get cells, so ten rows mean three
		// init calls and index 3 has no cell. Removing row1 by value and then index 0 (now row2)
		// leaves eight rows starting at row3.
		Run(@"
inits = 0
tv.onCellInit = function(t, cell) inits = inits + 1 end
for i = 1, 10 do tv:AddData('row' .. i) end
count, initsAfterFill = tv.dataCount, inits
firstShown, lastShown = tv:GetCellAt(2) ~= nil, tv:GetCellAt(3) ~= nil
thirdData = tv:GetData(tv:GetCellAt(2))
index = tv:GetDataIndex('row4')
tv:RemoveData('row1')
tv:RemoveDataAt(0)
afterRemove, firstNow = tv.dataCount, tv:GetDataAt(0)
tv:Clear(false)
afterClear = tv.dataCount
", ("tv", NewTable()));

		Assert.Equal(10L, Lua("count"));
		Assert.Equal(3L, Lua("initsAfterFill"));
		Assert.Equal(true, Lua("firstShown"));
		Assert.Equal(false, Lua("lastShown"));
		Assert.Equal("row3", Lua("thirdData"));
		Assert.Equal(3L, Lua("index"));
		Assert.Equal(8L, Lua("afterRemove"));
		Assert.Equal("row3", Lua("firstNow"));
		Assert.Equal(0L, Lua("afterClear"));
	}

	[Fact]
	public void SelectionFollowsMaxSelectionDimmingAndDisabledRows()
	{
		EngineLoop.Reset();
		// Selecting r2 first deselects r1, so only one row is selectable at a time here. With
		// maxSelection 2 and rows 0 and 2 selected the limit is reached, so unselected rows dim
		// and row 3 is refused. The two state changes fit row 2 selecting and row 1 dimming among
		// the rows in view. Disabling row 0 deselects it, which drops below the limit and undims
		// row 1.
		Run(@"
for i = 1, 5 do tv:AddData('r' .. i) end
log, states = {}, 0
tv.onSelected = function(t, data, i) log[#log + 1] = '+' .. data end
tv.onDeselected = function(t, data, i) log[#log + 1] = '-' .. data end
tv.onCellStateChanged = function(t, cell) states = states + 1 end
tv:SetSelect('r1', true)
tv:SetSelect('r2', true)
single, singleIndex, singleCount = table.concat(log, ' '), tv.selectedIndex, tv.selectedCount
tv:SetSelectAt(1, false, false)
none, noneIndex = tv.selectedItem, tv.selectedIndex
tv.maxSelection = 2
tv:SetSelectAt(0, true)
states = 0
tv:SetSelectAt(2, true)
dimmedStates, dimmed, selectedNotDimmed = states, tv:IsDimmed(1), tv:IsDimmed(0)
tv:SetSelectAt(3, true)
refusedDimmed, pairCount = tv:IsSelected(3), tv.selectedCount
tv:SetDisableAt(0, true)
disabled, disabledDeselected, undimmed = tv:IsDisabled(0), not tv:IsSelected(0), not tv:IsDimmed(1)
tv:SetSelect('r1', true)
refusedDisabled = tv:IsSelected(0)
", ("tv", NewTable()));

		Assert.Equal("+r1 -r1 +r2", Lua("single"));
		Assert.Equal(1L, Lua("singleIndex"));
		Assert.Equal(1L, Lua("singleCount"));
		Assert.Null(Lua("none"));
		Assert.Equal(-1L, Lua("noneIndex"));
		Assert.Equal(2L, Lua("dimmedStates"));
		Assert.Equal(true, Lua("dimmed"));
		Assert.Equal(false, Lua("selectedNotDimmed"));
		Assert.Equal(false, Lua("refusedDimmed"));
		Assert.Equal(2L, Lua("pairCount"));
		Assert.Equal(true, Lua("disabled"));
		Assert.Equal(true, Lua("disabledDeselected"));
		Assert.Equal(true, Lua("undimmed"));
		Assert.Equal(false, Lua("refusedDisabled"));
	}

	[Fact]
	public void ClickOnCellFiresClickAndSelectionChanged()
	{
		EngineLoop.Reset();
		// The rect is centred on the origin, so it spans y 60 to -60 in 40 high bands from the
		// top, and y 0 falls in the second band, index 1. With cancelable set, the second click
		// deselects, giving two selection changes.
		PointerEventData ev = new PointerEventData(null) { position = new Vector2(10, 0) };
		Run(@"
for i = 1, 5 do tv:AddData('c' .. i) end
tv.cancelable = true
changes = 0
tv.onCellClick = function(t, cell, e) clicked, clickedData = t:GetDataIndex(cell), t:GetData(cell) end
tv.onSelectionChanged = function(t) changes = changes + 1 end
tv:OnPointerClick(ev)
selected = tv.selectedItem
tv:OnPointerClick(ev)
afterCancel = tv.selectedIndex
", ("tv", NewTable()), ("ev", ev));

		Assert.Equal(1L, Lua("clicked"));
		Assert.Equal("c2", Lua("clickedData"));
		Assert.Equal("c2", Lua("selected"));
		Assert.Equal(-1L, Lua("afterCancel"));
		Assert.Equal(2L, Lua("changes"));
	}

	[Fact]
	public void NormalizedPositionMovesCellsAndFiresOnValueChanged()
	{
		EngineLoop.Reset();
		// Ten 40 high rows give 400 of content against a 120 high view, a 280 scroll range. At 0.5
		// the top is at 140, which shows rows 3 to 6. Setting 2 and then 1 adds only one more
		// value.
		Run(@"
for i = 1, 10 do tv:AddData('s' .. i) end
values = {}
tv.onValueChanged = function(v) values[#values + 1] = v end
tv.normalizedPosition = 0.5
pos, firstShown, midShown = tv.normalizedPosition, tv:GetCellAt(0) ~= nil, tv:GetCellAt(4) ~= nil
tv.normalizedPosition = 2
tv.normalizedPosition = 1
count, last = #values, values[#values]
", ("tv", NewTable()));

		Assert.Equal(0.5, Lua("pos"));
		Assert.Equal(false, Lua("firstShown"));
		Assert.Equal(true, Lua("midShown"));
		Assert.Equal(2L, Lua("count"));
		Assert.Equal(1.0, Lua("last"));
	}

	[Fact]
	public void JumpToScrollsOverFramesThenSnapCompletes()
	{
		EngineLoop.Reset();
		Run(@"
for i = 1, 10 do tv:AddData('j' .. i) end
tv.onSnapCompleted = function(t, i) snapped = i end
tv:JumpTo(3, 0.5)
", ("tv", NewTable()));

		// Five frames are too few for the scroll to end, while twenty are enough.
		EngineLoop.RunFrames(5);
		Assert.Null(Lua("snapped"));
		EngineLoop.RunFrames(15);
		Assert.Equal(3L, Lua("snapped"));
		// Row 3 starts 3 times 40 = 120 into the content, over a scroll range of 280.
		Assert.Equal(120f / 280f, (double)Lua("tv.normalizedPosition"), 4);
	}

	[Fact]
	public void SetDataAndRefreshInitialiseCellsAgain()
	{
		EngineLoop.Reset();
		UITableView tv = NewTable();
		// Both rows fit, since 40 plus 80 is 120. After inits is reset, SetData redraws one cell
		// (1), Refresh redraws both (3), and SetDataAt redraws row 0 with the big template (4).
		// Row 1 then starts at 80, still in view.
		Run(@"
tv:AddData('a')
tv:AddData('b', 'big')
inits = 0
tv.onCellInit = function(t, cell) inits = inits + 1 end
tv:SetData('a', 'a2')
afterSet = inits
tv:Refresh()
afterRefresh = inits
tv:SetDataAt(0, 'a3', 'big')
index, secondShown = tv:GetDataIndex('a3'), tv:GetCellAt(1) ~= nil
", ("tv", tv));

		Assert.Equal(1L, Lua("afterSet"));
		Assert.Equal(3L, Lua("afterRefresh"));
		Assert.Equal(0L, Lua("index"));
		Assert.Equal(true, Lua("secondShown"));
		Assert.Equal("big", tv.GetCellAt(0).identifier);
		Assert.Equal(4L, Lua("inits"));
	}

	[Fact]
	public void PressHeldIsLongPressAndDragScrollsInstead()
	{
		EngineLoop.Reset();
		UITableView tv = NewTable();
		// y 40 lies in the top band, 60 to 20, so the press lands on row 0, p1.
		PointerEventData ev = new PointerEventData(null) { position = new Vector2(0, 40) };
		Run(@"
for i = 1, 10 do tv:AddData('p' .. i) end
presses, longs, clicks = 0, 0, 0
tv.onCellPress = function(t, cell) presses = presses + 1 end
tv.onCellLongPress = function(t, cell) longs, longData = longs + 1, t:GetData(cell) end
tv.onCellClick = function() clicks = clicks + 1 end
tv:OnInitializePotentialDrag(ev)
", ("tv", tv), ("ev", ev));

		// After twenty held frames the long press fires, and the following click is neither
		// reported nor turned into a selection.
		EngineLoop.RunFrames(20);
		Lua("tv:OnPointerClick(ev)");
		Assert.Equal(1L, Lua("longs"));
		Assert.Equal("p1", Lua("longData"));
		Assert.Equal(0L, Lua("clicks"));
		Assert.Equal(-1L, Lua("tv.selectedIndex"));

		// The drag takes over the second press, so no second long press fires. Moving from y 40 to
		// 110 scrolls by 70, which is 70/280 = 0.25.
		Lua("tv:OnInitializePotentialDrag(ev)");
		tv.OnBeginDrag(ev);
		tv.OnDrag(new PointerEventData(null) { position = new Vector2(0, 110) });
		Lua("tv:OnEndDrag(ev)");
		EngineLoop.RunFrames(20);
		Assert.Equal(2L, Lua("presses"));
		Assert.Equal(1L, Lua("longs"));
		Assert.Equal(0.25, (double)Lua("tv.normalizedPosition"), 4);
	}

	[Fact]
	public void TextMeshProTextAndSetTextFromLua()
	{
		EngineLoop.Reset();
		Run(@"
label.text = 'Score'
before = label.text
label:SetText('{0} of {1:1}', 3, 7.3)
after = label.text
", ("label", new GameObject("label").AddComponent<TMPro.TextMeshPro>()));

		Assert.Equal("Score", Lua("before"));
		Assert.Equal("3 of 7.3", Lua("after"));
	}
}
