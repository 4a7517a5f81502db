/*
 * Maps rows of dbo.tabGiacenze to objects for LINQ to SQL and reports each real change to its
 * properties. Every setter runs the same sequence: skip if the value is equal, call the
 * per-property Changing hook, raise PropertyChanging, store the field, raise PropertyChanged with
 * the property name, then call the Changed hook. The DataContext listens to these events to know
 * which rows to update, and Due_dbDataContext exposes the rows through tabGiacenzes. Hooks with no
 * implementation in another part of the class do nothing.
 */
namespace DataServiceWrapper
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tabGiacenze")]
	public partial class tabGiacenze : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging event, so
		/// no object is allocated per change, but listeners cannot tell which property is about to
		/// change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Each field is named in a Storage setting below, so LINQ to SQL fills it directly when
		/// loading a row and no hooks or events fire for loaded values.
		/// </summary>
		private int _IdGiacenza;
		
		private int _IdMagazzino;
		
		private string _Barcode;
		
		private int _IdArticolo;
		
		private double _Giacenza;
		
		private double _Ordinato;
		
		private double _Arrivato;
		
		private double _Impegnato;
		
		private double _Disponibile;
		
		private double _ScortaMinima;
		
		private System.Nullable<System.DateTime> _dataAgg;
		
		private string _UtenteUltimoAccesso;
		
    #region Extensibility Method Definitions
    /// <summary>
    /// OnLoaded runs after a row is read from the database and OnValidate before changes are
    /// submitted, receiving whether the row is inserted, updated or deleted.
    /// </summary>
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    /// <summary>
    /// Each Changing hook sees the incoming value while the field still holds the old one; the
    /// matching Changed hook runs after the field is stored.
    /// </summary>
    partial void OnIdGiacenzaChanging(int value);
    partial void OnIdGiacenzaChanged();
    partial void OnIdMagazzinoChanging(int value);
    partial void OnIdMagazzinoChanged();
    partial void OnBarcodeChanging(string value);
    partial void OnBarcodeChanged();
    partial void OnIdArticoloChanging(int value);
    partial void OnIdArticoloChanged();
    partial void OnGiacenzaChanging(double value);
    partial void OnGiacenzaChanged();
    partial void OnOrdinatoChanging(double value);
    partial void OnOrdinatoChanged();
    partial void OnArrivatoChanging(double value);
    partial void OnArrivatoChanged();
    partial void OnImpegnatoChanging(double value);
    partial void OnImpegnatoChanged();
    partial void OnDisponibileChanging(double value);
    partial void OnDisponibileChanged();
    partial void OnScortaMinimaChanging(double value);
    partial void OnScortaMinimaChanged();
    partial void OndataAggChanging(System.Nullable<System.DateTime> value);
    partial void OndataAggChanged();
    partial void OnUtenteUltimoAccessoChanging(string value);
    partial void OnUtenteUltimoAccessoChanged();
    #endregion
		
		/// <summary>
		/// Fields start at their defaults, so Barcode stays null until set even though its column
		/// is NOT NULL.
		/// </summary>
		public tabGiacenze()
		{
			OnCreated();
		}
		
		/// <summary>
		/// The database assigns this identity key on insert and AutoSync.OnInsert copies it back
		/// after SubmitChanges, so a new row reads 0 until then.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdGiacenza", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int IdGiacenza
		{
			get
			{
				return this._IdGiacenza;
			}
			set
			{
				// Assigning the value already held does nothing: no hooks, no events, and the row
				// is not marked as changed.
				if ((this._IdGiacenza != value))
				{
					this.OnIdGiacenzaChanging(value);
					// PropertyChanging must fire before the assignment so the change tracker can
					// keep the original values of the row.
					this.SendPropertyChanging();
					this._IdGiacenza = value;
					this.SendPropertyChanged("IdGiacenza");
					this.OnIdGiacenzaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdMagazzino", DbType="Int NOT NULL")]
		public int IdMagazzino
		{
			get
			{
				return this._IdMagazzino;
			}
			set
			{
				if ((this._IdMagazzino != value))
				{
					this.OnIdMagazzinoChanging(value);
					this.SendPropertyChanging();
					this._IdMagazzino = value;
					this.SendPropertyChanged("IdMagazzino");
					this.OnIdMagazzinoChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Barcode", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string Barcode
		{
			get
			{
				return this._Barcode;
			}
			set
			{
				// String inequality compares text, not instances, so setting an equal string from
				// another source raises nothing.
				if ((this._Barcode != value))
				{
					this.OnBarcodeChanging(value);
					this.SendPropertyChanging();
					this._Barcode = value;
					this.SendPropertyChanged("Barcode");
					this.OnBarcodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdArticolo", DbType="Int NOT NULL")]
		public int IdArticolo
		{
			get
			{
				return this._IdArticolo;
			}
			set
			{
				if ((this._IdArticolo != value))
				{
					this.OnIdArticoloChanging(value);
					this.SendPropertyChanging();
					this._IdArticolo = value;
					this.SendPropertyChanged("IdArticolo");
					this.OnIdArticoloChanged();
				}
			}
		}
		
		/// <summary>
		/// Float columns map to double and the setter compares exactly: 0.1 + 0.2 gives
		/// 0.30000000000000004, which differs from 0.3, so storing 0.3 over it counts as a change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Giacenza", DbType="Float NOT NULL")]
		public double Giacenza
		{
			get
			{
				return this._Giacenza;
			}
			set
			{
				if ((this._Giacenza != value))
				{
					this.OnGiacenzaChanging(value);
					this.SendPropertyChanging();
					this._Giacenza = value;
					this.SendPropertyChanged("Giacenza");
					this.OnGiacenzaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ordinato", DbType="Float NOT NULL")]
		public double Ordinato
		{
			get
			{
				return this._Ordinato;
			}
			set
			{
				if ((this._Ordinato != value))
				{
					this.OnOrdinatoChanging(value);
					this.SendPropertyChanging();
					this._Ordinato = value;
					this.SendPropertyChanged("Ordinato");
					this.OnOrdinatoChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Arrivato", DbType="Float NOT NULL")]
		public double Arrivato
		{
			get
			{
				return this._Arrivato;
			}
			set
			{
				if ((this._Arrivato != value))
				{
					this.OnArrivatoChanging(value);
					this.SendPropertyChanging();
					this._Arrivato = value;
					this.SendPropertyChanged("Arrivato");
					this.OnArrivatoChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Impegnato", DbType="Float NOT NULL")]
		public double Impegnato
		{
			get
			{
				return this._Impegnato;
			}
			set
			{
				if ((this._Impegnato != value))
				{
					this.OnImpegnatoChanging(value);
					this.SendPropertyChanging();
					this._Impegnato = value;
					this.SendPropertyChanged("Impegnato");
					this.OnImpegnatoChanged();
				}
			}
		}
		
		/// <summary>
		/// Disponibile is stored as given; nothing in this class derives it from Giacenza,
		/// Ordinato, Arrivato or Impegnato.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Disponibile", DbType="Float NOT NULL")]
		public double Disponibile
		{
			get
			{
				return this._Disponibile;
			}
			set
			{
				if ((this._Disponibile != value))
				{
					this.OnDisponibileChanging(value);
					this.SendPropertyChanging();
					this._Disponibile = value;
					this.SendPropertyChanged("Disponibile");
					this.OnDisponibileChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ScortaMinima", DbType="Float NOT NULL")]
		public double ScortaMinima
		{
			get
			{
				return this._ScortaMinima;
			}
			set
			{
				if ((this._ScortaMinima != value))
				{
					this.OnScortaMinimaChanging(value);
					this.SendPropertyChanging();
					this._ScortaMinima = value;
					this.SendPropertyChanged("ScortaMinima");
					this.OnScortaMinimaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataAgg", DbType="DateTime")]
		public System.Nullable<System.DateTime> dataAgg
		{
			get
			{
				return this._dataAgg;
			}
			set
			{
				// The lifted comparison treats two nulls as equal and null against any date as
				// different, so clearing a set date raises the events.
				if ((this._dataAgg != value))
				{
					this.OndataAggChanging(value);
					this.SendPropertyChanging();
					this._dataAgg = value;
					this.SendPropertyChanged("dataAgg");
					this.OndataAggChanged();
				}
			}
		}
		
		/// <summary>
		/// Unlike Barcode, this column accepts NULL, so a null name is stored as database NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UtenteUltimoAccesso", DbType="NVarChar(50)")]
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
					this.OnUtenteUltimoAccessoChanging(value);
					this.SendPropertyChanging();
					this._UtenteUltimoAccesso = value;
					this.SendPropertyChanged("UtenteUltimoAccesso");
					this.OnUtenteUltimoAccessoChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike SendPropertyChanging, each call allocates fresh arguments carrying the property
		/// name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
