/*
 * Maps each row of dbo.PacientesBM to a patient object that a LINQ to SQL DataContext can track.
 * Every column setter returns early when the new value equals the stored one; otherwise it raises
 * PropertyChanging, writes the field, then raises PropertyChanged, so a tracker sees the object
 * before it changes. Two one-to-many links, to Experimento and TerapiaBM rows, are EntitySets.
 * Their attach and detach callbacks set or clear each child's PacientesBM reference, so a child
 * added through either collection also points back to this patient.
 */
namespace TFG_señales
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;
	
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.PacientesBM")]
	public class PacientesBM : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every PropertyChanging event, so no allocation is made per change; because the
		/// name is empty, listeners learn only that this object is about to change, not which
		/// property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _IdPaciente;
		
		private string _Nombre;
		
		private string _Apellidos;
		
		private System.Nullable<int> _Edad;
		
		private string _Discapacidad;
		
		private string _Sexo;
		
		private string _CodigoHospital;
		
		private System.Nullable<int> _AlturaPieRobot;
		
		private System.Nullable<int> _AlturaSentadoRobot;

		private EntitySet<Experimento> _Experimento;
		
		private EntitySet<TerapiaBM> _TerapiaBM;

		public PacientesBM()
		{
			// The callbacks are wired before any row can be added, so every item later put into or
			// taken out of either set goes through attach_ or detach_ below.
			this._Experimento = new EntitySet<Experimento>(new Action<Experimento>(this.attach_Experimento), new Action<Experimento>(this.detach_Experimento));
			this._TerapiaBM = new EntitySet<TerapiaBM>(new Action<TerapiaBM>(this.attach_TerapiaBM), new Action<TerapiaBM>(this.detach_TerapiaBM));
		}
		
		/// <summary>
		/// The database assigns this identity value on insert and AutoSync.OnInsert copies it back
		/// after submission, so a new, unsaved patient holds 0 here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdPaciente", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int IdPaciente
		{
			get
			{
				return this._IdPaciente;
			}
			set
			{
				// Comparing first means assigning the current value raises neither event.
				if ((this._IdPaciente != value))
				{
					this.SendPropertyChanging();
					this._IdPaciente = value;
					this.SendPropertyChanged("IdPaciente");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nombre", DbType="NVarChar(200)")]
		public string Nombre
		{
			get
			{
				return this._Nombre;
			}
			set
			{
				// For strings != compares contents, so assigning an equal string held in another
				// instance raises no events.
				if ((this._Nombre != value))
				{
					this.SendPropertyChanging();
					this._Nombre = value;
					this.SendPropertyChanged("Nombre");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Apellidos", DbType="NVarChar(200)")]
		public string Apellidos
		{
			get
			{
				return this._Apellidos;
			}
			set
			{
				if ((this._Apellidos != value))
				{
					this.SendPropertyChanging();
					this._Apellidos = value;
					this.SendPropertyChanged("Apellidos");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Edad", DbType="Int")]
		public System.Nullable<int> Edad
		{
			get
			{
				return this._Edad;
			}
			set
			{
				// Nullable comparison treats null and a number as different and null and null as
				// equal, so going from null to 5 raises the events, but null to null does not.
				if ((this._Edad != value))
				{
					this.SendPropertyChanging();
					this._Edad = value;
					this.SendPropertyChanged("Edad");
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never leaves this Text column out of the original-value check on update, so
		/// only the other columns decide whether a concurrent edit is detected.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Discapacidad", DbType="Text", UpdateCheck=UpdateCheck.Never)]
		public string Discapacidad
		{
			get
			{
				return this._Discapacidad;
			}
			set
			{
				if ((this._Discapacidad != value))
				{
					this.SendPropertyChanging();
					this._Discapacidad = value;
					this.SendPropertyChanged("Discapacidad");
				}
			}
		}
		
		/// <summary>
		/// NChar(10) is fixed length, so a shorter value comes back from the database padded with
		/// spaces, and comparing it with the unpadded string finds them unequal.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Sexo", DbType="NChar(10)")]
		public string Sexo
		{
			get
			{
				return this._Sexo;
			}
			set
			{
				if ((this._Sexo != value))
				{
					this.SendPropertyChanging();
					this._Sexo = value;
					this.SendPropertyChanged("Sexo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CodigoHospital", DbType="NVarChar(50)")]
		public string CodigoHospital
		{
			get
			{
				return this._CodigoHospital;
			}
			set
			{
				if ((this._CodigoHospital != value))
				{
					this.SendPropertyChanging();
					this._CodigoHospital = value;
					this.SendPropertyChanged("CodigoHospital");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AlturaPieRobot", DbType="Int")]
		public System.Nullable<int> AlturaPieRobot
		{
			get
			{
				return this._AlturaPieRobot;
			}
			set
			{
				if ((this._AlturaPieRobot != value))
				{
					this.SendPropertyChanging();
					this._AlturaPieRobot = value;
					this.SendPropertyChanged("AlturaPieRobot");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AlturaSentadoRobot", DbType="Int")]
		public System.Nullable<int> AlturaSentadoRobot
		{
			get
			{
				return this._AlturaSentadoRobot;
			}
			set
			{
				if ((this._AlturaSentadoRobot != value))
				{
					this.SendPropertyChanging();
					this._AlturaSentadoRobot = value;
					this.SendPropertyChanged("AlturaSentadoRobot");
				}
			}
		}
		
		/// <summary>
		/// Experimento rows belong to this patient when their IdPaciente equals this one's.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="PacientesBM_Experimento", Storage="_Experimento", ThisKey="IdPaciente", OtherKey="IdPaciente")]
		public EntitySet<Experimento> Experimento
		{
			get
			{
				return this._Experimento;
			}
			set
			{
				// Assign replaces the contents of the existing set rather than the set itself, so
				// the constructor's callbacks stay attached and run for each item removed or
				// added.
				this._Experimento.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="PacientesBM_TerapiaBM", Storage="_TerapiaBM", ThisKey="IdPaciente", OtherKey="IdPaciente")]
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
		
		/// <summary>
		/// Runs before a field is written, giving a tracking DataContext the chance to record
		/// original values; with no subscribers nothing happens.
		/// </summary>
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
		
		/// <summary>
		/// Called when an Experimento enters the set: it reports a change on this patient, then
		/// points the child back here so both ends of the relation agree.
		/// </summary>
		private void attach_Experimento(Experimento entity)
		{
			this.SendPropertyChanging();
			entity.PacientesBM = this;
		}
		
		/// <summary>
		/// Called on removal: the child's reference is cleared, so it no longer names this patient.
		/// </summary>
		private void detach_Experimento(Experimento entity)
		{
			this.SendPropertyChanging();
			entity.PacientesBM = null;
		}
		
		/// <summary>
		/// Same pairing as for Experimento, applied to TerapiaBM children.
		/// </summary>
		private void attach_TerapiaBM(TerapiaBM entity)
		{
			this.SendPropertyChanging();
			entity.PacientesBM = this;
		}
		
		private void detach_TerapiaBM(TerapiaBM entity)
		{
			this.SendPropertyChanging();
			entity.PacientesBM = null;
		}
	}
}
