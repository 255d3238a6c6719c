////////////////////////////////////////////////////////////////////////////////
/// <FileInfo>
///   <summary>
///     This file contains index management wrapper for internal usage only
///   </summary>
/// </FileInfo>
////////////////////////////////////////////////////////////////////////////////

using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace Garleza.MediaIndexing 
{ 
  #region Additional Index Data managment interface

  /// <summary>
  /// Index management interface - for internal usage
  /// </summary>
  internal class InternalIndexEntry : IndexEntry
  {
    #region Class variables

    /// <summary>
    /// The native entry pointer stays null until it is assigned, so any code using it must check
    /// for null first.
    /// </summary>
    unsafe private IIndexEntry* m_pIndexEntry = null;

    #endregion
  }

  /// <summary>
  /// Index management interface - for internal usage
  /// </summary>
  internal class InternalIndexConfig : IndexConfig
  {
    #region Class variables

    /// <summary>
    /// The native configuration pointer starts as null and needs a null check before use.
    /// </summary>
    unsafe private IIndexConfig* m_pIndexConfig = null;

    #endregion
  }

  #endregion


} // end of namespace Garleza.MediaIndexing
