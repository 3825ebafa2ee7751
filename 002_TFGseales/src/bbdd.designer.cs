namespace TFG_señales
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;
	
	
	/// <summary>
	/// Data context of the E2rebot database. It reads the first connection-string setting and
	/// hands LINQ to SQL the connection of the SQL Server stand-in, which reaches PostgreSQL.
	/// </summary>
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="E2rebot")]
	public partial class bbddDataContext : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
		public bbddDataContext() : 
				base(new global::SqlServer.SqlServerConnection(global::TFG_señales.Properties.Settings.Default.E2rebotConnectionString), mappingSource)
		{
		}
		
		public System.Data.Linq.Table<PacientesBM> PacientesBM
		{
			get
			{
				return this.GetTable<PacientesBM>();
			}
		}
		
		public System.Data.Linq.Table<TerapiaBM> TerapiaBM
		{
			get
			{
				return this.GetTable<TerapiaBM>();
			}
		}
		
		public System.Data.Linq.Table<Muestra> Muestra
		{
			get
			{
				return this.GetTable<Muestra>();
			}
		}
	}
	
	/// <summary>
	/// Maps to dbo.Muestra: one robot sample of a therapy session, in recording order by
	/// IdMuestra. Tiempo is text "h:m:ticks", ticks of 100 ns.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Muestra")]
	public class Muestra : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _IdMuestra;
		
		private int _IdTerapia;
		
		private System.Nullable<int> _PosicionX;
		
		private System.Nullable<int> _PosicionY;
		
		private System.Nullable<int> _PuntoDeseadoX;
		
		private System.Nullable<int> _PuntoDeseadoY;
		
		private System.Nullable<double> _VelocidadX;
		
		private System.Nullable<double> _VelocidadY;
		
		private System.Nullable<double> _FuerzaX;
		
		private System.Nullable<double> _FuerzaY;
		
		private System.Nullable<double> _FuerzaAsistiva;
		
		private string _Tiempo;
		
		private EntityRef<TerapiaBM> _TerapiaBM;
		
		public Muestra()
		{
			this._TerapiaBM = default(EntityRef<TerapiaBM>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdMuestra", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int IdMuestra
		{
			get
			{
				return this._IdMuestra;
			}
			set
			{
				if ((this._IdMuestra != value))
				{
					this.SendPropertyChanging();
					this._IdMuestra = value;
					this.SendPropertyChanged("IdMuestra");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdTerapia", DbType="Int NOT NULL")]
		public int IdTerapia
		{
			get
			{
				return this._IdTerapia;
			}
			set
			{
				if ((this._IdTerapia != value))
				{
					if (this._TerapiaBM.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._IdTerapia = value;
					this.SendPropertyChanged("IdTerapia");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PosicionX", DbType="Int")]
		public System.Nullable<int> PosicionX
		{
			get
			{
				return this._PosicionX;
			}
			set
			{
				if ((this._PosicionX != value))
				{
					this.SendPropertyChanging();
					this._PosicionX = value;
					this.SendPropertyChanged("PosicionX");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PosicionY", DbType="Int")]
		public System.Nullable<int> PosicionY
		{
			get
			{
				return this._PosicionY;
			}
			set
			{
				if ((this._PosicionY != value))
				{
					this.SendPropertyChanging();
					this._PosicionY = value;
					this.SendPropertyChanged("PosicionY");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PuntoDeseadoX", DbType="Int")]
		public System.Nullable<int> PuntoDeseadoX
		{
			get
			{
				return this._PuntoDeseadoX;
			}
			set
			{
				if ((this._PuntoDeseadoX != value))
				{
					this.SendPropertyChanging();
					this._PuntoDeseadoX = value;
					this.SendPropertyChanged("PuntoDeseadoX");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PuntoDeseadoY", DbType="Int")]
		public System.Nullable<int> PuntoDeseadoY
		{
			get
			{
				return this._PuntoDeseadoY;
			}
			set
			{
				if ((this._PuntoDeseadoY != value))
				{
					this.SendPropertyChanging();
					this._PuntoDeseadoY = value;
					this.SendPropertyChanged("PuntoDeseadoY");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VelocidadX", DbType="Float")]
		public System.Nullable<double> VelocidadX
		{
			get
			{
				return this._VelocidadX;
			}
			set
			{
				if ((this._VelocidadX != value))
				{
					this.SendPropertyChanging();
					this._VelocidadX = value;
					this.SendPropertyChanged("VelocidadX");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VelocidadY", DbType="Float")]
		public System.Nullable<double> VelocidadY
		{
			get
			{
				return this._VelocidadY;
			}
			set
			{
				if ((this._VelocidadY != value))
				{
					this.SendPropertyChanging();
					this._VelocidadY = value;
					this.SendPropertyChanged("VelocidadY");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuerzaX", DbType="Float")]
		public System.Nullable<double> FuerzaX
		{
			get
			{
				return this._FuerzaX;
			}
			set
			{
				if ((this._FuerzaX != value))
				{
					this.SendPropertyChanging();
					this._FuerzaX = value;
					this.SendPropertyChanged("FuerzaX");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuerzaY", DbType="Float")]
		public System.Nullable<double> FuerzaY
		{
			get
			{
				return this._FuerzaY;
			}
			set
			{
				if ((this._FuerzaY != value))
				{
					this.SendPropertyChanging();
					this._FuerzaY = value;
					this.SendPropertyChanged("FuerzaY");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuerzaAsistiva", DbType="Float")]
		public System.Nullable<double> FuerzaAsistiva
		{
			get
			{
				return this._FuerzaAsistiva;
			}
			set
			{
				if ((this._FuerzaAsistiva != value))
				{
					this.SendPropertyChanging();
					this._FuerzaAsistiva = value;
					this.SendPropertyChanged("FuerzaAsistiva");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tiempo", DbType="NVarChar(50)")]
		public string Tiempo
		{
			get
			{
				return this._Tiempo;
			}
			set
			{
				if ((this._Tiempo != value))
				{
					this.SendPropertyChanging();
					this._Tiempo = value;
					this.SendPropertyChanged("Tiempo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TerapiaBM_Muestra", Storage="_TerapiaBM", ThisKey="IdTerapia", OtherKey="IdTerapia", IsForeignKey=true)]
		public TerapiaBM TerapiaBM
		{
			get
			{
				return this._TerapiaBM.Entity;
			}
			set
			{
				TerapiaBM previousValue = this._TerapiaBM.Entity;
				if (((previousValue != value) 
							|| (this._TerapiaBM.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._TerapiaBM.Entity = null;
						previousValue.Muestra.Remove(this);
					}
					this._TerapiaBM.Entity = value;
					if ((value != null))
					{
						value.Muestra.Add(this);
						this._IdTerapia = value.IdTerapia;
					}
					else
					{
						this._IdTerapia = default(int);
					}
					this.SendPropertyChanged("TerapiaBM");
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
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	/// <summary>
	/// Maps to dbo.HR: heart-rate rows of a therapy session.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.HR")]
	public class HR : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _IdSignal;
		
		private int _IdTerapia;
		
		private EntityRef<TerapiaBM> _TerapiaBM;
		
		public HR()
		{
			this._TerapiaBM = default(EntityRef<TerapiaBM>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdSignal", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int IdSignal
		{
			get
			{
				return this._IdSignal;
			}
			set
			{
				if ((this._IdSignal != value))
				{
					this.SendPropertyChanging();
					this._IdSignal = value;
					this.SendPropertyChanged("IdSignal");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdTerapia", DbType="Int NOT NULL")]
		public int IdTerapia
		{
			get
			{
				return this._IdTerapia;
			}
			set
			{
				if ((this._IdTerapia != value))
				{
					if (this._TerapiaBM.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._IdTerapia = value;
					this.SendPropertyChanged("IdTerapia");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TerapiaBM_HR", Storage="_TerapiaBM", ThisKey="IdTerapia", OtherKey="IdTerapia", IsForeignKey=true)]
		public TerapiaBM TerapiaBM
		{
			get
			{
				return this._TerapiaBM.Entity;
			}
			set
			{
				TerapiaBM previousValue = this._TerapiaBM.Entity;
				if (((previousValue != value) 
							|| (this._TerapiaBM.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._TerapiaBM.Entity = null;
						previousValue.HR.Remove(this);
					}
					this._TerapiaBM.Entity = value;
					if ((value != null))
					{
						value.HR.Add(this);
						this._IdTerapia = value.IdTerapia;
					}
					else
					{
						this._IdTerapia = default(int);
					}
					this.SendPropertyChanged("TerapiaBM");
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
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	/// <summary>
	/// Maps to dbo.Nom_Terapias: the therapy types that TerapiaBM.TipoTerapia refers to.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Nom_Terapias")]
	public class Nom_Terapias : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _IdNombres;
		
		private EntitySet<TerapiaBM> _TerapiaBM;
		
		public Nom_Terapias()
		{
			this._TerapiaBM = new EntitySet<TerapiaBM>(new Action<TerapiaBM>(this.attach_TerapiaBM), new Action<TerapiaBM>(this.detach_TerapiaBM));
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdNombres", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int IdNombres
		{
			get
			{
				return this._IdNombres;
			}
			set
			{
				if ((this._IdNombres != value))
				{
					this.SendPropertyChanging();
					this._IdNombres = value;
					this.SendPropertyChanged("IdNombres");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Nom_Terapias_TerapiaBM", Storage="_TerapiaBM", ThisKey="IdNombres", OtherKey="TipoTerapia")]
		public EntitySet<TerapiaBM> TerapiaBM
		{
			get
			{
				return this._TerapiaBM;
			}
			set
			{
				this._TerapiaBM.Assign(value);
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
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_TerapiaBM(TerapiaBM entity)
		{
			this.SendPropertyChanging();
			entity.Nom_Terapias = this;
		}
		
		private void detach_TerapiaBM(TerapiaBM entity)
		{
			this.SendPropertyChanging();
			entity.Nom_Terapias = null;
		}
	}
	
	/// <summary>
	/// Maps to dbo.Experimento: the experiments a patient takes part in.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Experimento")]
	public class Experimento : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _IdExperimento;
		
		private int _IdPaciente;
		
		private EntityRef<PacientesBM> _PacientesBM;
		
		public Experimento()
		{
			this._PacientesBM = default(EntityRef<PacientesBM>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdExperimento", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int IdExperimento
		{
			get
			{
				return this._IdExperimento;
			}
			set
			{
				if ((this._IdExperimento != value))
				{
					this.SendPropertyChanging();
					this._IdExperimento = value;
					this.SendPropertyChanged("IdExperimento");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdPaciente", DbType="Int NOT NULL")]
		public int IdPaciente
		{
			get
			{
				return this._IdPaciente;
			}
			set
			{
				if ((this._IdPaciente != value))
				{
					if (this._PacientesBM.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._IdPaciente = value;
					this.SendPropertyChanged("IdPaciente");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="PacientesBM_Experimento", Storage="_PacientesBM", ThisKey="IdPaciente", OtherKey="IdPaciente", IsForeignKey=true)]
		public PacientesBM PacientesBM
		{
			get
			{
				return this._PacientesBM.Entity;
			}
			set
			{
				PacientesBM previousValue = this._PacientesBM.Entity;
				if (((previousValue != value) 
							|| (this._PacientesBM.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._PacientesBM.Entity = null;
						previousValue.Experimento.Remove(this);
					}
					this._PacientesBM.Entity = value;
					if ((value != null))
					{
						value.Experimento.Add(this);
						this._IdPaciente = value.IdPaciente;
					}
					else
					{
						this._IdPaciente = default(int);
					}
					this.SendPropertyChanged("PacientesBM");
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
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
