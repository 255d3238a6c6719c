////////////////////////////////////////////////////////////////////////////////
/// <FileInfo>
///   <summary>
///     This file contains property page interface description for internal usage only
///   </summary>
/// </FileInfo>
////////////////////////////////////////////////////////////////////////////////

using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace Garleza.Utilities 
{ 
  #region Class PropertyPage for internal usage only

  /// <summary>
  /// The page is a WinForms TabPage that holds the native page and its site as raw pointers. Both
  /// start as null.
  /// </summary>
  internal class PropertyPage : TabPage
  {
    /// <summary>
    /// These pointers are not managed, so the garbage collector never releases what they point to.
    /// </summary>
    unsafe private IPropertyPage* m_pPage = null;
    unsafe private IPropertyPageSite* m_pSite = null;
  }

  #endregion

} // end of namespace Garleza.Utilities
