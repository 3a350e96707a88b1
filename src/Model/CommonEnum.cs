/*
 * Small enums for tick marks, app identifiers and sign-up methods; Custom is implicitly 0.
 */
namespace rentaLix.Model
{
    public enum QueenTypeTickType { Checked = 1, Cross = 2, Space = 3 }
    public enum AppNames { BeeWatch = 2 }
    public enum SingupMethods { Custom }
}
