////////////////////////////////////////////////////////////////////////////////
/// <FileInfo>
///   <summary>
///     This file contains DVD parser interface description for internal usage only
///   </summary>
/// </FileInfo>
////////////////////////////////////////////////////////////////////////////////

using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace Garleza.DVD
{ 
  /// <summary>
  /// This enum describes DVD languages
  /// </summary>
  [Flags]
  public enum tLanguages
  {
    /// <summary>
    /// Zero is the result when a code is not recognised. Because the type is marked Flags, OR-ing
    /// two members yields a number that is not a language, so compare with equality and never test
    /// bits.
    /// </summary>
    Unknown                     = 0,
    /// <summary>
    /// Each value packs a sublanguage in the upper bits and a primary language in the low ten bits.
    /// For example, English_United_Kingdom is 0x0809, which is sublanguage 2 of primary 0x09, and
    /// English_United_States is 0x0409, sublanguage 1 of the same primary.
    /// </summary>
    Afrikaans                   = 0x0436, // Afrikaans
    Albanian                    = 0x041C, // Albanian
    Arabic_Algeria              = 0x1401, // Arabic Algeria
    Arabic_Bahrain              = 0x3C01, // Arabic Bahrain
    Arabic_Egypt                = 0x0C01, // Arabic Egypt
    Arabic_Iraq                 = 0x0801, // Arabic Iraq
    Arabic_Jordan               = 0x2C01, // Arabic Jordan
    Arabic_Kuwait               = 0x3401, // Arabic Kuwait
    Arabic_Lebanon              = 0x3001, // Arabic Lebanon
    Arabic_Libya                = 0x1001, // Arabic Libya
    Arabic_Morocco              = 0x1801, // Arabic Morocco
    Arabic_Oman                 = 0x2001, // Arabic Oman
    Arabic_Qatar                = 0x4001, // Arabic Qatar
    Arabic_Saudi_Arabia         = 0x0401, // Arabic Saudi_Arabia
    Arabic_Syria                = 0x2801, // Arabic Syria
    Arabic_Tunisia              = 0x1C01, // Arabic Tunisia
    Arabic_U_A_E                = 0x3801, // Arabic U.A.E.
    Arabic_Yemen                = 0x2401, // Arabic Yemen
    Basque                      = 0x042D, // Basque
    Belarusian                  = 0x0423, // Belarusian
    Bulgarian                   = 0x0402, // Bulgarian
    Catalan                     = 0x0403, // Catalan
    /// <summary>
    /// The four Chinese entries share primary 0x04 and differ only in the sublanguage bits, so
    /// masking with 0x3FF groups them together.
    /// </summary>
    Chinese_Hong_Kong_SAR       = 0x0C04, // Chinese Hong Kong SAR
    Chinese_PRC                 = 0x0804, // Chinese PRC
    Chinese_Singapore           = 0x1004, // Chinese Singapore
    Chinese_Taiwan              = 0x0404, // Chinese Taiwan
    Croatian                    = 0x041A, // Croatian
    Czech                       = 0x0405, // Czech
    Danish                      = 0x0406, // Danish
    Dutch_Belgian               = 0x0813, // Dutch Belgian
    Dutch_Standard              = 0x0413, // Dutch Standard
    English_Australian          = 0x0C09, // English Australian
    English_Belize              = 0x2809, // English Belize
    English_Canadian            = 0x1009, // English Canadian
    English_Caribbean           = 0x2409, // English Caribbean
    English_Ireland             = 0x1809, // English Ireland
    English_Jamaica             = 0x2009, // English Jamaica
    English_New_Zealand         = 0x1409, // English New Zealand
    English_South_Africa        = 0x1C09, // English South Africa
    English_Trinidad            = 0x2C09, // English Trinidad
    English_United_Kingdom      = 0x0809, // English United Kingdom
    English_United_States       = 0x0409, // English United States
    Estonian                    = 0x0425, // Estonian
    Faeroese                    = 0x0438, // Faeroese
    Farsi                       = 0x0429, // Farsi
    Finnish                     = 0x040B, // Finnish
    French_Belgian              = 0x080C, // French Belgian
    French_Canadian             = 0x0C0C, // French Canadian
    French_Luxembourg           = 0x140C, // French Luxembourg
    French_Standard             = 0x040C, // French Standard
    French_Swiss                = 0x100C, // French Swiss
    German_Austrian             = 0x0C07, // German Austrian
    German_Liechtenstein        = 0x1407, // German Liechtenstein
    German_Luxembourg           = 0x1007, // German Luxembourg
    German_Standard             = 0x0407, // German Standard
    German_Swiss                = 0x0807, // German Swiss
    Greek                       = 0x0408, // Greek
    Hebrew                      = 0x040D, // Hebrew
    Hungarian                   = 0x040E, // Hungarian
    Icelandic                   = 0x040F, // Icelandic
    Indonesian                  = 0x0421, // Indonesian
    Italian_Standard            = 0x0410, // Italian Standard
    Italian_Swiss               = 0x0810, // Italian Swiss
    Japanese                    = 0x0411, // Japanese
    Korean                      = 0x0412, // Korean
    Korean_Johab                = 0x0812, // Korean Johab
    Latvian                     = 0x0426, // Latvian
    Lithuanian                  = 0x0427, // Lithuanian
    Malay_Malaysian             = 0x043E, // Malay Malaysian
    Malay_Brunei                = 0x083E, // Malay Brunei
    Norwegian_Bokmal            = 0x0414, // Norwegian Bokmal
    Norwegian_Nynorsk           = 0x0814, // Norwegian Nynorsk
    Polish                      = 0x0415, // Polish
    Portuguese_Brazil           = 0x0416, // Portuguese Brazil
    Portuguese_Portugal         = 0x0816, // Portuguese Portugal
    Romanian                    = 0x0418, // Romanian
    Russian                     = 0x0419, // Russian
    Serbian_Cyrillic            = 0x0C1A, // Serbian Cyrillic
    Serbian_Latin               = 0x081A, // Serbian Latin
    Slovak                      = 0x041B, // Slovak
    Slovenian                   = 0x0424, // Slovenian
    Spanish_Argentina           = 0x2C0A, // Spanish Argentina
    Spanish_Bolivia             = 0x400A, // Spanish Bolivia
    Spanish_Chile               = 0x340A, // Spanish Chile
    Spanish_Colombia            = 0x240A, // Spanish Colombia
    Spanish_CostaRica           = 0x140A, // Spanish CostaRica
    Spanish_Dominican_Republic  = 0x1C0A, // Spanish Dominican Republic
    Spanish_Ecuador             = 0x300A, // Spanish Ecuador
    Spanish_El_Salvador         = 0x440A, // Spanish El Salvador
    Spanish_Guatemala           = 0x100A, // Spanish Guatemala
    Spanish_Honduras            = 0x480A, // Spanish Honduras
    Spanish_Mexican             = 0x080A, // Spanish Mexican
    Spanish_ModernSort          = 0x0C0A, // Spanish ModernSort
    Spanish_Nicaragua           = 0x4C0A, // Spanish Nicaragua
    Spanish_Panama              = 0x180A, // Spanish Panama
    Spanish_Paraguay            = 0x3C0A, // Spanish Paraguay
    Spanish_Peru                = 0x280A, // Spanish Peru
    Spanish_Puerto_Rico         = 0x500A, // Spanish Puerto Rico
    Spanish_Traditional_Sort    = 0x040A, // Spanish Traditional_Sort
    Spanish_Uruguay             = 0x380A, // Spanish Uruguay
    Spanish_Venezuela           = 0x200A, // Spanish Venezuela
    Swahili                     = 0x0441, // Swahili
    Swedish                     = 0x041D, // Swedish
    Swedish_Finland             = 0x081D, // Swedish Finland
    Thai                        = 0x041E, // Thai
    Turkish                     = 0x041F, // Turkish
    Ukrainian                   = 0x0422, // Ukrainian
  }

  /// <summary>
  /// This enum describes aspect ratio flag values
  /// </summary>
  [Flags]
  public enum tPreferredDisplayMode
  {
    /// <summary>
    /// These are sequential values and not bits. Display_4x3_Letterbox (3) equals Display_16x9 OR
    /// Display_4x3_Panscan_PREFERRED, so a HasFlag test on it gives wrong answers.
    /// </summary>
    Content_Default             = 0,        // Use as default value
    Display_16x9                = 1,        // 16x9 widescreen
    Display_4x3_Panscan_PREFERRED = 2,      // 4x3 pan and scan
    Display_4x3_Letterbox       = 3,        // 4x3 letterbox view
  }

  /// <summary>
  /// This enum describes character sets of text strings
  /// </summary>
  [Flags]
  public enum tTextCharSet
  {
    /// <summary>
    /// Unicode is zero, so HasFlag(Unicode) is true for every value. Compare character sets with
    /// equality.
    /// </summary>
    Unicode                     = 0,        // Unicode
    ISO646                      = 1,        // ISO 646
    JIS_Roman_Kanji             = 2,        // JIS Roman and Kanji
    ISO8859_1                   = 3,        // ISO 8859-1
    ShiftJIS_Kanji_Roman_Katakana = 4       // Shift JIS Kanji, Roman and Katakana
  }

  /// <summary>
  /// This enum describes titles string pack code values
  /// </summary>
  [Flags]
  public enum tTextStringType
  {
    /// <summary>
    /// Each value is a pack code and not a bit. The high nibble names the group: 0x0 structure, 0x1
    /// stream, 0x3 volume names, 0x4 subtitle or original names, 0x5 other.
    /// </summary>
    Struct_Volume               = 0x01,     // Title - The volume set from which the current Volume originated.
    Struct_Title                = 0x02,     // Title - The Title (track) from which the current Volume originated.
    Struct_ParentalID           = 0x03,     // Title - The parental lock (rating) of the current Title. 
    Struct_PartOfTitle          = 0x04,     // Title - The Part (Chapter) from which the current Volume originated.
    Struct_Cell                 = 0x05,     // Title - The Cell within the current Title which corresponds to the current Volume.

    Stream_Audio                = 0x10,     // Stream - Audio stream description, containing primarily the language of the audio stream.
    Stream_Subpicture           = 0x11,     // Stream - Subpicture stream description, containing primarily the subpicture language and any specialized coding information.
    Stream_Angle                = 0x12,     // Stream - Angle description, containing primarily the proper presentation of various available angles.

    Channel_Audio               = 0x20,     // Not supported yet

    General_Name                = 0x30,     // VolumeSetInfo only - Common name of the DVD Volume Set.
    General_Comments            = 0x31,     // VolumeSetInfo only - Any comments or explanations regarding the current Volume Set.

    /// <summary>
    /// Title_Sub_* sits at Title_* plus 8, and Title_Orig_* at Title_* plus 0x10. For example,
    /// Movie is 0x39, 0x41 and 0x49 in turn.
    /// </summary>
    Title_Series                = 0x38,     // VolumeInfo only - Textual title of the current Video Titleset (Title = material on the DVD - such as a Movie or a set of Songs). If the content is part of a series, the string represents the specific content unit (episode).
    Title_Movie                 = 0x39,     // VolumeInfo only - The name of the current Video Titleset if it is a feature-length Movie.
    Title_Video                 = 0x3A,     // VolumeInfo only - The name of the current Video Titleset if it is a short video or documentary, not a full-length Movie.
    Title_Album                 = 0x3B,     // VolumeInfo only - The name of the current Video Titleset if it is a Set of Songs (likely in karaoke format).
    Title_Song                  = 0x3C,     // VolumeInfo only - The name of the current Video Titleset if it is a single Song (likely in karaoke format).
    Title_Other                 = 0x3F,     // VolumeInfo only - The name of the current Video Titleset if it does not fit into any of the preceeding categories.

    Title_Sub_Series            = 0x40,     // Title - The subtitle name of the current Title set if it is part of a series of Title sets.
    Title_Sub_Movie             = 0x41,     // Title - The subtitle name of the current Title set if it is a feature-length Movie.
    Title_Sub_Video             = 0x42,     // Title - The subtitle name of the current Title set if it is a short video or documentary, not a full length Movie.
    Title_Sub_Album             = 0x43,     // Title - The subtitle name of the current Title set if it is a Set of Songs (likely in karaoke format).
    Title_Sub_Song              = 0x44,     // Title - The subtitle name of the current Title set if it is a single Song (likely in karaoke format).
    Title_Sub_Other             = 0x47,     // Title - The subtitle name of the current Title set if it does not fit into any of the preceeding categories.

    Title_Orig_Series           = 0x48,     // Title - The alternate name of the original (before translation) work of the current Title set if it is part of a series of Title sets.
    Title_Orig_Movie            = 0x49,     // Title - The alternate name of the original (before translation) work of the current Title set if it is a feature-length Movie.
    Title_Orig_Video            = 0x4A,     // Title - The alternate name of the original (before translation) work of the current Title set if it is a short video or documentary, not a full length Movie.
    Title_Orig_Album            = 0x4B,     // Title - The alternate name of the original (before translation) work of the current Title set if it is a Set of Songs (likely in karaoke format).
    Title_Orig_Song             = 0x4C,     // Title - The alternate name of the original (before translation) work of the current Title set if it is a single Song (likely in karaoke format).
    Title_Orig_Other            = 0x4F,     // Title - The alternate name of the original (before translation) work of the current Title set if it does not fit into any of the preceeding categories.

    Other_Scene                 = 0x50,     // Title - An alternate name provided by the content producer or creator for the current Volume.
    Other_Cut                   = 0x51,     // Title - Another name by which the current Volume is known (alternate names in different languages, etc)
    Other_Take                  = 0x52      // Title - A string that does not fit into any of the preceding categories.
  }

  /// <summary>
  /// This enum describes language extensions for video text strings 
  /// </summary>
  [Flags]
  public enum tSubpictureLangExtension
  {
    /// <summary>
    /// The gaps at 4, 8 and 10 to 12 are not defined, so a value read from media may fall outside
    /// this list.
    /// </summary>
    NotSpecified                = 0,        // Not Specified 
    Caption_Normal              = 1,        // Normal Captions 
    Caption_Big                 = 2,        // Big Captions
    Caption_Children            = 3,        // Children Captions
    /// <summary>
    /// Each CC value is the matching Caption value plus 4, and each director comment value is the
    /// matching caption value plus 12.
    /// </summary>
    CC_Normal                   = 5,        // Normal CC
    CC_Big                      = 6,        // Big CC
    CC_Children                 = 7,        // Children CC
    Forced                      = 9,        // Forced Captions
    DirectorComments_Normal     = 13,       // Normal Director Comments
    DirectorComments_Big        = 14,       // Big Director Comments
    DirectorComments_Children   = 15        // Children Director Comments
  }

  /// <summary>
  /// This enum describe subpictures coding mode values
  /// </summary>
  [Flags]
  public enum tSubpictureCoding
  {
    /// <summary>
    /// RunLength is zero, so a missing coding entry and explicit run-length coding read the same.
    /// </summary>
    RunLength                   = 0x00,     // Run-Length Coded (this is the default for all subpictures, even if not specified with this string).
    Extended                    = 0x01,     // Extended Run-Length Coding (enhanced for large bitmaps and high color content).
    Other                       = 0x02      // Valid Stream Description, but of an unrecognized format. New methods may have been invented which are not yet supported.
  }

  /// <summary>
  /// This enum describe subpicture string type
  /// </summary>
  [Flags]
  public enum tSubpictureType
  {
    NotSpecified                = 0,        // Nothing is known about the content of the subpicture stream. 
    Language                    = 1,        // The subpicture contents represent the language of the primary Video.
    Other                       = 2         // The subpicture contents has some distinguishing characteristic. 
  }

  /// <summary>
  /// This enum describes different modes of corresponding track applications 
  /// </summary>
  [Flags]
  public enum tTitleAppMode
  {
    /// <summary>
    /// Two is not defined, and Other (3) overlaps Karaoke in its bits, so test with equality.
    /// </summary>
    NotSpecified                = 0,        // Not specified
    Karaoke                     = 1,        // Karaoke mode
    Other                       = 3         // Other
  }

  /// <summary>
  /// This enum describes flag values of position of speakers
  /// </summary>
  [Flags]
  public enum tSpeakerPosition
  {
    /// <summary>
    /// These are true single bits that can be combined into a layout mask. For example, Left |
    /// Right | Center is 0x0007.
    /// </summary>
    Left                        = 0x0001,   // Left speaker
    Right                       = 0x0002,   // Right speaker
    Center                      = 0x0004,   // Central speaker
    Surround_Left               = 0x0008,   // Left surround speaker
    Surround_Right              = 0x0010,   // Right surround speaker
    Subwoofer                   = 0x0020,   // Subwoofer
    LeftOfCenter                = 0x0040,   // Speaker at the left of center (between left and center)
    RightOfCenter               = 0x0080,   // Speaker at the right of center (between right and central)
    Surround_Mono               = 0x0100,   // Mono surround speaker
    Side_Left                   = 0x0200,   // Side speaker(left)
    Side_Right                  = 0x0400,   // Side speaker(right)
    Top                         = 0x0800,   // Top speaker
  }

  /// <summary>
  /// This enum describes Video compression values for Video streams
  /// </summary>
  [Flags]
  public enum tVideoCompression
  {
    /// <summary>
    /// Compression_Other is zero, so HasFlag(Compression_Other) is always true.
    /// </summary>
    Compression_Other           = 0,         // Corresponds to VIDEO_COMPRESSION_OTHER
    Compression_MPEG1           = 1,         // Corresponds to VIDEO_COMPRESSION_MPEG1
    Compression_MPEG2           = 2,         // Corresponds to VIDEO_COMPRESSION_MPEG2
  }

  /// <summary>
  /// This enum describes frame rate flags 
  /// </summary>
  [Flags]
  public enum tFramerateFlags
  {
    /// <summary>
    /// Several bits may be set at once. For example, 30 fps with drop frame is 0x02 | 0x04 = 0x06.
    /// </summary>
    Flag25fps                   = 0x01,     // 25 fps
    Flag30fps                   = 0x02,     // 30 fps
    FlagDropFrame               = 0x04,     // drop frame
    FlagInterpolated            = 0x08,     // interpolated frame
  }

  /// <summary>
  /// This enum describe flags of stream types
  /// </summary>
  [Flags]
  public enum tStreamType
  {
    /// <summary>
    /// Stream kinds are single bits, so a mask such as Audio | Subpicture (0x06) can select several
    /// kinds together.
    /// </summary>
    Video                       = 0x01,     // Video stream type flag
    Audio                       = 0x02,     // Audio stream type flag
    Subpicture                  = 0x04,     // Subpicture stream type flag
  }

  /// <summary>
  /// This enum describe Channel of DVD for downmix 
  /// </summary>
  [Flags]
  public enum tDvdKaraokeDownmix
  {
    /// <summary>
    /// The left bits are 0x0004 to 0x0010, and each matching right bit is the same value shifted
    /// left by 8. For example, 0x0004 becomes 0x0400.
    /// </summary>
    Channel2ToLeftSpeaker       = 0x0004, // Channel 1 of app_info is to be played on Left speaker in downmix. Left and right speakers' information is only valid if HasMultichannelInfo in ANALOG_OUTPUT_FLAGS is set.
    Channel3ToLeftSpeaker       = 0x0008, // Channel 2 of app_info is to be played on Left speaker in downmix.
    Channel4ToLeftSpeaker       = 0x0010, // Channel 4 of app_info is to be played on Left speaker in Dolby Surround compatible downmix.
    Channel2ToRightSpeaker      = 0x0400, // Channel 1 of app_info is to be played on Right speaker in downmix.
    Channel3ToRightSpeaker      = 0x0800, // Channel 2 of app_info is to be played on Right speaker in downmix.
    Channel4ToRightSpeaker      = 0x1000  // Channel 4 of app_info is to be played on Right speaker in Dolby Surround compatible downmix.
  }

  /// <summary>
  /// This enum describe karaoke contents flags 
  /// </summary>
  [Flags]
  public enum tDvdKaraokeContents
  {
    /// <summary>
    /// Each content flag is its own bit, so a channel may carry several at once.
    /// </summary>
    GuideVocal1                 = 0x0001,
    GuideVocal2                 = 0x0002,
    GuideMelody1                = 0x0004,
    GuideMelody2                = 0x0008,
    GuideMelodyA                = 0x0010,
    GuideMelodyB                = 0x0020,
    SoundEffectA                = 0x0040,
    SoundEffectB                = 0x0080,
  }

  /// <summary>
  /// This enum describe karaoke channel assignment flags 
  /// </summary>
  [Flags]
  public enum tDvdKaraokeAssignment
  {
    /// <summary>
    /// Values count up from 2 and are not bits. DVD_LRM12 (7) also equals DVD_LRM OR DVD_LR1 OR
    /// DVD_LR12 in its bits, so use equality.
    /// </summary>
    DVD_LR                      = 0x2, // Chanel1 - Left; Channel2 - Right
    DVD_LRM                     = 0x3, // Chanel1 - Left; Channel2 - Right; Center - from Channel3
    DVD_LR1                     = 0x4, // Chanel1 - Left; Channel2 - Right; LeftSurround - from Channel3; RightSurround - from Channel4
    DVD_LRM1                    = 0x5, // Chanel1 - Left; Channel2 - Right; Center - from Channel3; RightSurround - from Channel4
    DVD_LR12                    = 0x6, // Chanel1 - Left; Channel2 - Right; LeftSurround = from Channel3; RightSurround = from Channel4
    DVD_LRM12                   = 0x7  // Chanel1 - Left; Channel2 - Right; Center = from Channel3; LeftSurround = from Channel4; LRightSurround = from Channel5
  }

  /// <summary>
  /// This enum describes DVD warning flags
  /// </summary>
  [Flags]
  public enum tDvdWarning
  {
    /// <summary>
    /// These are codes, not bits. IllegalNavigationCommand (3) overlaps InvalidDVD1_0Disc, so match
    /// warnings with equality.
    /// </summary>
    InvalidDVD1_0Disc           = 0x00000001, // DVD-Video disc not 1.0 compliant
    IllegalNavigationCommand    = 0x00000003, // One of the DVD navigational commands issued by the content, was illegal.
    FileOpenFailed              = 0x00000004, // The DVD directories and/or files of the disc could not be opened and read. 
    FileSeekFailed              = 0x00000005, // The end of the disc could not be found when searching for the end.
    FileReadFailed              = 0x00000006, // The disc could not be read from the end.
    VideoFormatNotSupported     = 0x00000014, // Video format not supported
    AudioFormatNotSupported     = 0x00000015, // Audio format not supported
    SubpictureFormatNotSupported= 0x00000016, // Return this warning if you encounter a subpicture format you do not support.
  }


  /// <summary>
  /// This enum describes DVD menus flags
  /// </summary>
  [Flags]
  public enum tMenuID
  {
    /// <summary>
    /// Ids are sequential codes. Root (3) sits out of order but still has its own value, and Audio
    /// (5) shares bits with Subpicture (4).
    /// </summary>
    Title                       = 0x0002, // Title menu
    Subpicture                  = 0x0004, // Subpicture menu
    Audio                       = 0x0005, // Audio menu
    Angle                       = 0x0006, // Angle menu
    Chapter                     = 0x0007, // Chapter menu
    Root                        = 0x0003  // Root menu
  }



  /// <summary>
  /// This enum describes available stream data types flags.
  /// </summary>
  [Flags]
  public enum tStreamDataType
  {
    /// <summary>
    /// These are distinct codes. VideoTitleSetMenu_Stream differs from VideoManagerMenu_Stream only
    /// by its low bit, so a bit test cannot tell the two apart.
    /// </summary>
    Default_AudioStream           = 0x000F, // Default audio stream type available for specific DVD title
    VideoManagerMenu_Stream       = 0x0400, // Stream data for the bitmaps of the language reference menus for the volume.
    VideoTitleSetMenu_Stream      = 0x0401, // Stream data for the menu bitmaps of the video objects for the current Title set for the current language.
    Current_Stream                = 0x0800, // Stream data for the video objects of the current Title.
  }


  /// <summary>
  /// This enum describes corresponding button position flags
  /// </summary>
  [Flags]
  public enum tRelativeButton
  {
    /// <summary>
    /// These directions are codes from 1 to 4. Left (3) equals Upper OR Lower in its bits, so
    /// compare with equality.
    /// </summary>
    Upper                       = 1, // The highlight button that is a exact match to the current button just above it. That is, the button has the same horizontal coordinates (XCoord and Width) as the currently active button.
    Lower                       = 2, // The highlight button that is a exact match to the current button just below it.
    Left                        = 3, // The highlight button just to the left of the currently active button. Horizontal location is the rightmost possible, with the highlight button's right edge the same as the active button's left edge, of course.
    Right                       = 4 // The highlight button just to the right of the currently active button. Horizontal location is the leftmost possible, with the highlight button's left edge the same as the active button's right edge, of course.
  }

} // end of namespace Garleza.DVD
