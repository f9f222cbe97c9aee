/// <summary>
/// The flashing of TFlash_Image, put on a Text.
/// </summary>
public class TFlash_Text : TFlash_Image
{
}
