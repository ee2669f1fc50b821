/*
 * Imports Outlook's explorer event interface as an IDispatch interface with the same GUID as
 * ExplorerEvents. Outlook raises each event by its DispId, not by name or position, so every
 * DispId must stay with its method. The two Before methods receive the target folder or view and a
 * by-reference cancel flag; setting it true tells Outlook to cancel the switch.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AlteRix.PTMUtils.PTMUtilsOutlook
{
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("0006304F-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface UCOMIExplorerEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(61441)]
        void Activated();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(61448)]
        void Closed();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(61446)]
        void Deactivated();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(61442)]
        void FolderSwitch();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(61447)]
        void SelectionChange();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(61444)]
        void ViewSwitch();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(61443)]
        void BeforeFolderSwitch([MarshalAs(UnmanagedType.IDispatch)] object newFolder, ref bool cancel);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(61445)]
        void BeforeViewSwitch([MarshalAs(UnmanagedType.Struct)] string newView, ref bool cancel);
    }
}
