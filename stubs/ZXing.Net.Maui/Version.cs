// Stand-in for ZXing.Net's QR version table (ZXing.Net.Maui brings ZXing.Net along): only named by
// `using static` in ViewModels/HiveTaskPageViewModel.cs, nothing taken from it.
namespace ZXing.QrCode.Internal;

public sealed class Version { }
