/// <summary>
/// Plain data for a patch: data length, file count and an MD5 string.
/// </summary>
public class PatchData
{
	public int data_length;
	public int file_count;
	public string patch_md5;
}
