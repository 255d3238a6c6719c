namespace Garleza.MediaIndexing 
{ 
  /// <summary>
  /// Base class of the index entry helpers.
  /// </summary>
  public abstract class IndexEntry
  {
  }

  /// <summary>
  /// Base class of the index configuration helpers.
  /// </summary>
  public abstract class IndexConfig
  {
  }
} // end of namespace Garleza.MediaIndexing
