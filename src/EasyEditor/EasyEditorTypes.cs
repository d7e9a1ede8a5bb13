/*
 * Shared option types for the editor tooling: enums for platforms, alignment, units and message
 * severity, plus a static Settings class whose constants choose the default layout.
 */
namespace EasyEditor
{
    /// <summary>
    /// Values are distinct powers of two, so several platforms can be OR-ed into one value;
    /// PlatformCompatibility repeats the same numbers.
    /// </summary>
    public enum Compatibility
    {
        iOS = 1,
        Android = 2,
        WindowsPhone = 4,
        PS4 = 8,
        Wii = 16,
        XBoxOne = 32,
        WindowsDesktop = 64,
        Linux = 128,
        MacOS = 256,
    }

    public enum ImageAlignement
    {
        Left = 0,
        Center = 1,
        Right = 2,
    }

    public enum IngredientUnit
    {
        Spoon = 0,
        Cup = 1,
        Bowl = 2,
        Piece = 3,
    }

    public enum MessageType
    {
        Info = 0,
        Warning = 1,
        Error = 2,
    }

    public enum PlatformCompatibility
    {
        iOS = 1,
        Android = 2,
        WindowsPhone = 4,
        PS4 = 8,
        Wii = 16,
        XBoxOne = 32,
        WindowsDesktop = 64,
        Linux = 128,
        MacOS = 256,
    }

    /// <summary>
    /// Every member is const, so these defaults are fixed and cannot be changed at run time.
    /// </summary>
    public static class Settings
    {
        public const int indentation = 1;
        public const bool foldable = false;
        public const Settings.RenderPosition commentRenderPosition = Settings.RenderPosition.Below;
        public const Settings.RenderPosition messageRenderPosition = Settings.RenderPosition.Below;
        public const bool inlineUnfolded = false;

        public enum RenderPosition
        {
            Above = 0,
            Below = 1,
        }
    }
}
