/// <summary>
/// Lists assets, each an AssetVersionsParameter that pairs an asset name with an integer version.
/// </summary>
public class GalraTixAssetVersionsParameter : AbstractParameter {
	public AssetVersionsParameter[] Assets;
}

public class AssetVersionsParameter : AbstractParameter {
	public string AssetName;

	public int AssetVersion;
}
