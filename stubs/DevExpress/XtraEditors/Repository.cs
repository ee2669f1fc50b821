// Stand-in for DevExpress.XtraEditors.Repository (editor property sets, also used as grid cell editors).
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository {
	public class RepositoryItem : Component {
	}
	public class RepositoryItemTextEdit : RepositoryItem { }
	public class RepositoryItemButtonEdit : RepositoryItemTextEdit { }
	public class RepositoryItemPopupBase : RepositoryItemButtonEdit { }
	public class RepositoryItemComboBox : RepositoryItemPopupBase { }
	public class RepositoryItemDateEdit : RepositoryItemPopupBase { }
	public class RepositoryItemLookUpEdit : RepositoryItemPopupBase { }
	public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase { }
	public class RepositoryItemSpinEdit : RepositoryItemButtonEdit { }
	public class RepositoryItemMemoEdit : RepositoryItemTextEdit { }
	public class RepositoryItemCheckEdit : RepositoryItem { }
	public class RepositoryItemProgressBar : RepositoryItem { }
}
