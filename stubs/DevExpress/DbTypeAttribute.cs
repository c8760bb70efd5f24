// Stand-in for DevExpress.Xpo (DevExpress eXpress Persistent Objects), which no package registry serves.
// Only DbTypeAttribute, which SensorAlarm and DataSensor put on their properties, is given here.
using System;

namespace DevExpress.Xpo
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class DbTypeAttribute : Attribute
    {
        public DbTypeAttribute(string dbColumnTypeName)
        {
            DbColumnTypeName = dbColumnTypeName;
        }

        public string DbColumnTypeName { get; }
    }
}
