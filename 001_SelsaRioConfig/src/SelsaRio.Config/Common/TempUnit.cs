/*
 * Temperature unit codes; zero names no member, so default(TempUnit) is unnamed.
 */
namespace SelsaRio.Config.Common
{
    public enum TempUnit
    {
        C = 0x1,//摄氏度
        F = 0x2 //华氏度
    }
}
