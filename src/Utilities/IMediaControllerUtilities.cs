////////////////////////////////////////////////////////////////////////////////
/// <FileInfo>
///   <summary>
///     This file contains interface description for internal usage only
///   </summary>
/// </FileInfo>
////////////////////////////////////////////////////////////////////////////////


namespace Garleza.Utilities 
{
  /// <summary>
  ///  This enum describes stream types that we can play.
  /// </summary>
  public enum StreamType
  {
    /// <summary>
    /// The values count up from zero in declared order, so inserting a member renumbers every one
    /// after it.
    /// </summary>
    Unknown,
    SS,
    PS,
    TS,
    MPEG2VS,
    PVAS,
    MPEG2AS,
    AC3S,
    H264S,
    MPEG4VS,
    VC1S,
    H263S,
    MP4S,
    AACS,
    MPEG1VS,
    MPEG1AS,
    DIV3S,
    DIV4S,
    DIV5S,
    VSSHS,
    PCMS,
    DVDSUBS
  }

  /// <summary>
  /// This enum describe transport parameters for streaming 
  /// </summary>
  public enum TransportType
  {
    /// <summary>
    /// UDP to TCP_rtp take 0 to 3 from their order. UNKNOWN is set to 2457 on purpose, so new
    /// members added above it keep their small numbers.
    /// </summary>
    transport_UDP,
    transport_RTP,
    transport_TCP,
    transport_TCP_rtp,
    transport_UNKNOWN = 2457
  }


  /// <summary>
  /// This enum describe graph states 
  /// </summary>
  public enum tGraphState
  {
    /// <summary>
    /// graphNone (0x30) equals graphIntermediate (0x20) OR graphPausedButCannotCueData (0x10), and
    /// graphStopped is zero, so compare states with equality.
    /// </summary>
    graphPaused = 0x01,
    graphRunning = 0x02,
    graphError = 0x40,
    graphPausedButCannotCueData = 0x10,
    graphNone = 0x30,
    graphIntermediate = 0x20,
    graphStopped = 0x00,
  }
} // end of namespace Garleza.Utilities
