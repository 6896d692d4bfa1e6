using System;
using TorbeRo.Base.Encryption;
using TorbeRo.Explorer.Console.Properties;
using TextData;

/// <summary>
/// One algorithm and key-size pair as shown in the algorithm combo box. Two instances are equal
/// when both the algorithm and the size match.
/// </summary>
class EncryptionKeyOption {
    /// <summary>
    /// Encryption algorithm
    /// </summary>
    public EncryptionAlgorithm GetAlgorithm() {
        return mEncryptionalgorithm;
    }

    /// <summary>
    /// Key size in bit
    /// </summary>
    public int GetKeySize() {
        return mKeySize;
    }

    private readonly EncryptionAlgorithm mEncryptionalgorithm = EncryptionAlgorithm.Aes;
    private readonly int mKeySize = 128;

    public EncryptionKeyOption(EncryptionAlgorithm algorithm, int key) {
        mEncryptionalgorithm = algorithm;
        mKeySize = key;
    }

    /// <summary>
    /// To show item in combobox
    /// </summary>
    /// <returns>Text representation</returns>
    public string GetDisplayName() {
        var shownKeySize = mKeySize;
        // Triple DES sizes are stored as 128 and 192 bits but shown as 112 and 168. Any size other
        // than 128 is shown as 168.
        if (mEncryptionalgorithm == EncryptionAlgorithm.TripleDes) {
            shownKeySize = (mKeySize == 128) ? 112 : 168;
        }
        return BrowserLauncher.AlgoToString(mEncryptionalgorithm) + StringTable.CachedString340() +
            shownKeySize + StringTable.CachedString340() + Resources.strBit;
    }

    /// <summary>
    /// To compare values
    /// </summary>
    /// <param name="obj">Object to compare</param>
    /// <returns>True if equal</returns>
    public override bool Equals(object obj) {
        // Non-matching types fall back to reference equality. GetHashCode is not overridden, so
        // instances should not be used as hash keys.
        if (obj == null || obj.GetType() != typeof(EncryptionKeyOption)) {
            return base.Equals(obj);
        }
        var item = (EncryptionKeyOption)obj;
        return GetAlgorithm() == item.GetAlgorithm() && GetKeySize() == item.GetKeySize();
    }

    /// <summary>
    /// To show values in combobox
    /// </summary>
    /// <returns>Text</returns>
    public override string ToString() {
        return GetDisplayName();
    }
}
