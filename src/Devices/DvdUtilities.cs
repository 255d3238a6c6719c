////////////////////////////////////////////////////////////////////////////////
/// <FileInfo>
///   <summary>
///     This file contains Dvd management interface description for internal usage only
///   </summary>
/// </FileInfo>
////////////////////////////////////////////////////////////////////////////////

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Garleza.Devices 
{ 
  #region Format description enums

  /// <summary>
  /// Frame rate values.
  /// </summary>
  [Flags]
  public enum tFrameRates
  {
    /// <summary>
    /// These are plain codes and not bits. FormatSMPTE_30Drop differs from FormatSMPTE_30 only by
    /// its low bit.
    /// </summary>
    FormatSMPTE_30 = 4502,
    FormatSMPTE_30Drop = 4503,
    FormatSMPTE_25 = 4504,
    FormatSMPTE_24 = 4505
  }

  /// <summary>
  /// Despite the Flags attribute, these are distinct codes whose bits overlap, so test with
  /// equality.
  /// </summary>
  [Flags]
  public enum tTimecodeFlags
  {
    TimecodeRead = 4121,
    AtnRead = 5047,
    RtcRead = 5050
  }

  #endregion

  #region Class DeviceEnumerator

  /// <summary>
  /// The category Guid starts as Empty and the native enumerator pointer starts as null until they
  /// are set.
  /// </summary>
  public class DeviceEnumerator
  {
    /// <summary>
    /// This is a raw native pointer outside garbage collection, so the class depends on unsafe
    /// compilation.
    /// </summary>
    unsafe private ICreateDevEnum* m_pSysDevEnum = null;
    private Guid m_DeviceCategory = Guid.Empty;
  }

  #endregion

} // end of namespace Garleza.Devices
