/*
 * Holds either a cloud type, shown by its catalog entry's account name, or a bare region string
 * with no cloud type; ToString returns that name.
 */
using TorbeRo.Base;

public class CloudTypeOption {
    private readonly CloudType? mCloudType;
    private readonly string mName;

    public CloudType? GetCloudType() {
        return mCloudType;
    }

    public CloudTypeOption(CloudType cloudType) {
        mCloudType = cloudType;
        mName = CloudImageCatalog.GetProviderEntries()[cloudType].AccountName;
    }

    public CloudTypeOption(string regionString) {
        mName = regionString;
    }

    public override string ToString() {
        return mName;
    }
}
