using Spark;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static LuaTests;

public class TableViewTests
{
	// A 100x120 table view at the origin with a 40 high cell template (three rows in view).
	static UITableView NewTable()
	{
		GameObject go = new GameObject("list", typeof(RectTransform));
		((RectTransform)go.transform).sizeDelta = new Vector2(100, 120);
		GameObject cell = new GameObject("cell", typeof(RectTransform));
		((RectTransform)cell.transform).sizeDelta = new Vector2(100, 40);
		cell.transform.SetParent(go.transform, false);
		return go.AddComponent<UITableView>();
	}

	[Fact]
	public void RowsFillCellsInViewAndRemovalAndClearUpdateCount()
	{
		EngineLoop.Reset();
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
