/*
 * Image formats numbered implicitly, with None at 0 through BMP at 4.
 */
namespace TelleLia.Pub
{
    public enum ImageTypeEnum {
        None,
        JPEG,
        GIF,
        PNG,
        BMP
    }
}
