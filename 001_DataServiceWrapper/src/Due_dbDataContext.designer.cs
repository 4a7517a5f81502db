#pragma warning disable 1591

namespace DataServiceWrapper
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Reflection;
	using System.Linq.Expressions;
	using System;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="DD_RALRADEX")]
	public partial class Due_dbDataContext : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    #endregion
		public Due_dbDataContext() : 
				base(global::DataServiceWrapper.Properties.Settings.Default.DD_RALRADEXConnectionString, mappingSource)
		{
			OnCreated();
		}
		
		public Due_dbDataContext(string connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public Due_dbDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public Due_dbDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public Due_dbDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}

		public System.Data.Linq.Table<tabGiacenze> tabGiacenzes
		{
			get
			{
				return this.GetTable<tabGiacenze>();
			}
		}
		
		public System.Data.Linq.Table<tabMagazzini> tabMagazzinis
		{
			get
			{
				return this.GetTable<tabMagazzini>();
			}
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.GetNewId")]
		public int GetNewId([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(255)")] string schemaName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(255)")] string tableName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(255)")] string columnName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> checkConflictOnSourceTable, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> newId)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), schemaName, tableName, columnName, checkConflictOnSourceTable, newId);
			newId = ((System.Nullable<int>)(result.GetParameterValue(4)));
			return ((int)(result.ReturnValue));
		}
	}
}
#pragma warning restore 1591
