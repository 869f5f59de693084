/*
 * Kinds of program a ProgramReference can describe and check.
 */
namespace MelvaNor.TurboXPTools.Utility
{
    public enum ProgramType
    {
        Exe,
        Service
    }
}
