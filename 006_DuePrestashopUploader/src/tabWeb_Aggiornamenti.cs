/*
 * Maps one row of the dbo.tabWeb_Aggiornamenti table to a LINQ to SQL entity, so a DataContext can
 * read, insert and update it. Each column has a private backing field and a public property whose
 * attribute names the field and the SQL type. Every setter follows one pattern: skip when the
 * value is unchanged, raise PropertyChanging, store, then raise PropertyChanged with the
 * property's name. These events let LINQ to SQL change tracking and any data-bound UI see edits
 * before SubmitChanges writes them back.
 */
namespace DuePrestashopUploader
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// The table name here must match the database table exactly; LINQ to SQL builds its SELECT,
	/// INSERT and UPDATE statements from it and from each ColumnAttribute below.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tabWeb_Aggiornamenti")]
	public class tabWeb_Aggiornamenti : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging raise, so
		/// no allocation happens per edit; LINQ to SQL only needs to know that some change is about
		/// to happen, not which one.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Backing fields are what the ColumnAttribute Storage names point to, so LINQ to SQL fills
		/// them directly when materializing rows and no setter events fire during a load.
		/// </summary>
		private int _id;
		
		private System.Nullable<int> _idTipoDato;
		
		private string _Codice1;
		
		private string _Codice2;
		
		private string _DescrizioneBreve;
		
		private System.Nullable<bool> _Processato;
		
		private System.Nullable<System.DateTime> _DataAgg;
		
		private string _UtenteUltimoAccesso;
		
		private System.Nullable<bool> _ChangedPDF;
		
		private System.Nullable<bool> _ChangedIMG;
		
		private System.Nullable<bool> _isAttivo;
		
		private System.Nullable<int> _idTipoOperazione;
		
		private System.Nullable<System.DateTime> _DataInizioElaborazione;
		
		private System.Nullable<System.DateTime> _DataFineElaborazione;
		
		private System.Nullable<int> _idBatchAggiornamenti;
		
		private System.Nullable<bool> _errore;
		
		private string _descrizioneErrore;
		
		private System.Nullable<bool> _alreadyResynchronized;
		
		private System.Nullable<bool> _entityDeleted;
		
		private string _deletedEntityInfo;
		
		private string _percorso;
		
		public tabWeb_Aggiornamenti()
		{
		}
		
		/// <summary>
		/// Identity primary key generated by SQL Server; AutoSync.OnInsert makes LINQ to SQL read
		/// the new value back into _id after SubmitChanges inserts the row, so id stays 0 on a new
		/// object until then.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int id
		{
			get
			{
				return this._id;
			}
			set
			{
				// The equality check keeps a repeated assignment of the same value from raising
				// events or marking the entity as modified, so no needless UPDATE is issued.
				if ((this._id != value))
				{
					// PropertyChanging must come before the field is written, because LINQ to SQL
					// uses it to snapshot the original values used to detect changes.
					this.SendPropertyChanging();
					this._id = value;
					this.SendPropertyChanged("id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idTipoDato", DbType="Int")]
		public System.Nullable<int> idTipoDato
		{
			get
			{
				return this._idTipoDato;
			}
			set
			{
				// For Nullable<int> the lifted != treats null and null as equal, and null against
				// 5 as different, so setting null over a stored 5 still counts as a change.
				if ((this._idTipoDato != value))
				{
					this.SendPropertyChanging();
					this._idTipoDato = value;
					this.SendPropertyChanged("idTipoDato");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Codice1", DbType="NVarChar(255)")]
		public string Codice1
		{
			get
			{
				return this._Codice1;
			}
			set
			{
				// String != compares contents, so assigning an equal string from another source is
				// a no-op, while null versus an empty string is a change.
				if ((this._Codice1 != value))
				{
					this.SendPropertyChanging();
					this._Codice1 = value;
					this.SendPropertyChanged("Codice1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Codice2", DbType="NVarChar(255)")]
		public string Codice2
		{
			get
			{
				return this._Codice2;
			}
			set
			{
				if ((this._Codice2 != value))
				{
					this.SendPropertyChanging();
					this._Codice2 = value;
					this.SendPropertyChanged("Codice2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DescrizioneBreve", DbType="NVarChar(255)")]
		public string DescrizioneBreve
		{
			get
			{
				return this._DescrizioneBreve;
			}
			set
			{
				if ((this._DescrizioneBreve != value))
				{
					this.SendPropertyChanging();
					this._DescrizioneBreve = value;
					this.SendPropertyChanged("DescrizioneBreve");
				}
			}
		}
		
		/// <summary>
		/// Bit columns allowing NULL map to bool?, so readers must handle three states: true, false
		/// and null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Processato", DbType="Bit")]
		public System.Nullable<bool> Processato
		{
			get
			{
				return this._Processato;
			}
			set
			{
				if ((this._Processato != value))
				{
					this.SendPropertyChanging();
					this._Processato = value;
					this.SendPropertyChanged("Processato");
				}
			}
		}
		
		/// <summary>
		/// DateTime maps to SQL datetime, whose range starts in 1753; a DateTime.MinValue assigned
		/// here would fail at submit time.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DataAgg", DbType="DateTime")]
		public System.Nullable<System.DateTime> DataAgg
		{
			get
			{
				return this._DataAgg;
			}
			set
			{
				if ((this._DataAgg != value))
				{
					this.SendPropertyChanging();
					this._DataAgg = value;
					this.SendPropertyChanged("DataAgg");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UtenteUltimoAccesso", DbType="NVarChar(255)")]
		public string UtenteUltimoAccesso
		{
			get
			{
				return this._UtenteUltimoAccesso;
			}
			set
			{
				if ((this._UtenteUltimoAccesso != value))
				{
					this.SendPropertyChanging();
					this._UtenteUltimoAccesso = value;
					this.SendPropertyChanged("UtenteUltimoAccesso");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ChangedPDF", DbType="Bit")]
		public System.Nullable<bool> ChangedPDF
		{
			get
			{
				return this._ChangedPDF;
			}
			set
			{
				if ((this._ChangedPDF != value))
				{
					this.SendPropertyChanging();
					this._ChangedPDF = value;
					this.SendPropertyChanged("ChangedPDF");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ChangedIMG", DbType="Bit")]
		public System.Nullable<bool> ChangedIMG
		{
			get
			{
				return this._ChangedIMG;
			}
			set
			{
				if ((this._ChangedIMG != value))
				{
					this.SendPropertyChanging();
					this._ChangedIMG = value;
					this.SendPropertyChanged("ChangedIMG");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_isAttivo", DbType="Bit")]
		public System.Nullable<bool> isAttivo
		{
			get
			{
				return this._isAttivo;
			}
			set
			{
				if ((this._isAttivo != value))
				{
					this.SendPropertyChanging();
					this._isAttivo = value;
					this.SendPropertyChanged("isAttivo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idTipoOperazione", DbType="Int")]
		public System.Nullable<int> idTipoOperazione
		{
			get
			{
				return this._idTipoOperazione;
			}
			set
			{
				if ((this._idTipoOperazione != value))
				{
					this.SendPropertyChanging();
					this._idTipoOperazione = value;
					this.SendPropertyChanged("idTipoOperazione");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DataInizioElaborazione", DbType="DateTime")]
		public System.Nullable<System.DateTime> DataInizioElaborazione
		{
			get
			{
				return this._DataInizioElaborazione;
			}
			set
			{
				if ((this._DataInizioElaborazione != value))
				{
					this.SendPropertyChanging();
					this._DataInizioElaborazione = value;
					this.SendPropertyChanged("DataInizioElaborazione");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DataFineElaborazione", DbType="DateTime")]
		public System.Nullable<System.DateTime> DataFineElaborazione
		{
			get
			{
				return this._DataFineElaborazione;
			}
			set
			{
				if ((this._DataFineElaborazione != value))
				{
					this.SendPropertyChanging();
					this._DataFineElaborazione = value;
					this.SendPropertyChanged("DataFineElaborazione");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idBatchAggiornamenti", DbType="Int")]
		public System.Nullable<int> idBatchAggiornamenti
		{
			get
			{
				return this._idBatchAggiornamenti;
			}
			set
			{
				if ((this._idBatchAggiornamenti != value))
				{
					this.SendPropertyChanging();
					this._idBatchAggiornamenti = value;
					this.SendPropertyChanged("idBatchAggiornamenti");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_errore", DbType="Bit")]
		public System.Nullable<bool> errore
		{
			get
			{
				return this._errore;
			}
			set
			{
				if ((this._errore != value))
				{
					this.SendPropertyChanging();
					this._errore = value;
					this.SendPropertyChanged("errore");
				}
			}
		}
		
		/// <summary>
		/// NVarChar(MAX) has no length limit, unlike the NVarChar(255) columns, where longer
		/// strings are rejected by SQL Server when the change is submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_descrizioneErrore", DbType="NVarChar(MAX)")]
		public string descrizioneErrore
		{
			get
			{
				return this._descrizioneErrore;
			}
			set
			{
				if ((this._descrizioneErrore != value))
				{
					this.SendPropertyChanging();
					this._descrizioneErrore = value;
					this.SendPropertyChanged("descrizioneErrore");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_alreadyResynchronized", DbType="Bit")]
		public System.Nullable<bool> alreadyResynchronized
		{
			get
			{
				return this._alreadyResynchronized;
			}
			set
			{
				if ((this._alreadyResynchronized != value))
				{
					this.SendPropertyChanging();
					this._alreadyResynchronized = value;
					this.SendPropertyChanged("alreadyResynchronized");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_entityDeleted", DbType="Bit")]
		public System.Nullable<bool> entityDeleted
		{
			get
			{
				return this._entityDeleted;
			}
			set
			{
				if ((this._entityDeleted != value))
				{
					this.SendPropertyChanging();
					this._entityDeleted = value;
					this.SendPropertyChanged("entityDeleted");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_deletedEntityInfo", DbType="NVarChar(MAX)")]
		public string deletedEntityInfo
		{
			get
			{
				return this._deletedEntityInfo;
			}
			set
			{
				if ((this._deletedEntityInfo != value))
				{
					this.SendPropertyChanging();
					this._deletedEntityInfo = value;
					this.SendPropertyChanged("deletedEntityInfo");
				}
			}
		}
		
		/// <summary>
		/// The last column follows the same setter pattern; any column added to the table needs a
		/// field, an attribute with matching Storage and a setter raising both events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_percorso", DbType="NVarChar(MAX)")]
		public string percorso
		{
			get
			{
				return this._percorso;
			}
			set
			{
				if ((this._percorso != value))
				{
					this.SendPropertyChanging();
					this._percorso = value;
					this.SendPropertyChanged("percorso");
				}
			}
		}
		
		/// <summary>
		/// LINQ to SQL subscribes here when the entity is attached to a DataContext; detached
		/// objects usually have no subscribers.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Raised after each real change, with the property's exact name so that bound controls can
		/// refresh the matching value.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Protected and virtual so a derived class can add behaviour to every change; each setter
		/// calls it before altering its field.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// Passes the shared empty-named args, so handlers cannot tell which property is
				// about to change.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Called after the field is written, so handlers reading the property see the new value.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// A new PropertyChangedEventArgs is created per raise because each carries a
				// different property name; a mistyped name string breaks bindings without a
				// compile error.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
