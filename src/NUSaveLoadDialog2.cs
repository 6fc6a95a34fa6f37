using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

/// <summary>
/// The dialog that lists the saves, newest first, and loads the chosen one.
/// </summary>
public class NUSaveLoadDialog2 : NUDialog<NUSaveLoadDialog2>
{
    public enum EMode
    {
        Load
    }

    public Dropdown slotList;

    private List<SaveGameProvider.Slot> _slots = new List<SaveGameProvider.Slot>();
    private DialogResultInt _callback;

    public EMode Mode { get; private set; }

    public void Show(EMode mode, DialogResultInt callback)
    {
        Mode = mode;
        _callback = callback;
        // Menu-and-crash saves and corrupted ones are left out, so a dropdown index maps straight
        // to _slots.
        _slots = SaveGameProvider.Slots().Where(s => s.type != ESaveType.MenuAndCrash && s.corrupted == null).ToList();
        slotList.options = _slots.Select(s => new Dropdown.OptionData(s.type + " " + s.FileWriteTime.ToLocalTime().ToString("g") + " " + s.ssd.sceneName)).ToList();
        slotList.value = 0;
        Show(true);
    }

    public void OnButtonLoadClicked()
    {
        // With no saves the dropdown is empty and there is nothing to index.
        if (_slots.Count == 0)
        {
            return;
        }
        int index = slotList.value;
        // The callback runs before the load starts.
        Close(true, index);
        Game.LoadGame(_slots[index]);
    }

    public override void OnCloseAction()
    {
        Close(false, -1);
    }

    private void Close(bool result, int value)
    {
        Show(false);
        if (_callback != null)
        {
            // Cleared before the call, so a callback that closes the dialog again does not run it
            // twice.
            DialogResultInt callback = _callback;
            _callback = null;
            callback(result, value);
        }
    }
}
