/*
 * LINQ to SQL entity classes for the dbo.TerapiaBM and dbo.TPrueba tables. Each column lives in a
 * private field behind a property whose setter skips equal values and otherwise raises
 * PropertyChanging before the write and PropertyChanged after it, so a DataContext can track
 * edits. TerapiaBM also links to a Nom_Terapias parent through TipoTerapia, a PacientesBM parent
 * through IdPaciente, and six child collections keyed by IdTerapia. Reference setters and
 * collection callbacks keep both sides of each link and the key fields in step.
 */
namespace TFG_señales{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Data.Linq.Mapping;
    using System.Data.Linq;
    using System.Linq.Expressions;

    //CLASE TERAPIAS
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.TerapiaBM")]
	public class TerapiaBM : INotifyPropertyChanging, INotifyPropertyChanged{
		
		/// <summary>
		/// A single shared argument object with an empty property name serves every
		/// PropertyChanging event, so the event says only that something is about to change and
		/// allocates nothing per call.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
        private int _IdTerapia;
		
        private System.Nullable<System.DateTime> _Fecha;
		
        private int _IdPaciente;
		
        private int _IdExperimento;
		
        private System.Nullable<int> _Dificultad;
		
        private System.Nullable<int> _TipoTerapia;
		
        private System.Nullable<bool> _Completada;
		
        private string _Observaciones;
		
        private System.Nullable<int> _MarcadorBuenas;
		
        private System.Nullable<int> _MarcadorMalas;
		
        private System.Nullable<int> _MarcadorTotal;
		
        private System.Nullable<int> _NivelResistencia;
		
        private string _IdentificadorTratamiento;
		
        private System.Nullable<int> _NumeroSesion;
		
        private System.Nullable<int> _NumeroEjercicio;
		
        private System.Nullable<int> _NumeroCiclo;
		
        private System.Nullable<int> _TiempoInterestimular;
		
        /// <summary>
        /// Each child collection is created in the constructor with callbacks that set the
        /// back-reference of children added or removed.
        /// </summary>
        private EntitySet<HR> _HR;
		
		private EntitySet<Muestra> _Muestra;
		
		private EntitySet<SAM> _SAM;
		
		private EntitySet<Pleth> _Pleth;
		
		private EntitySet<Signals> _Signals;
		
		private EntitySet<SpO2> _SpO2;
		
		/// <summary>
		/// A default EntityRef holds no entity and reports no loaded or assigned value until one is
		/// loaded or set.
		/// </summary>
		private EntityRef<Nom_Terapias> _Nom_Terapias;
		
		private EntityRef<PacientesBM> _PacientesBM;
		
		/// <summary>
		/// Without these attach and detach callbacks, adding a child to a collection would leave
		/// its TerapiaBM reference unset.
		/// </summary>
		public TerapiaBM() {
            _HR = new EntitySet<HR>(new Action<HR>(this.attach_HR), new Action<HR>(this.detach_HR));
			_Muestra = new EntitySet<Muestra>(new Action<Muestra>(this.attach_Muestra), new Action<Muestra>(this.detach_Muestra));
			_SAM = new EntitySet<SAM>(new Action<SAM>(this.attach_SAM), new Action<SAM>(this.detach_SAM));
			_Pleth = new EntitySet<Pleth>(new Action<Pleth>(this.attach_Pleth), new Action<Pleth>(this.detach_Pleth));
			_Signals = new EntitySet<Signals>(new Action<Signals>(this.attach_Signals), new Action<Signals>(this.detach_Signals));
			_SpO2 = new EntitySet<SpO2>(new Action<SpO2>(this.attach_SpO2), new Action<SpO2>(this.detach_SpO2));
			_Nom_Terapias = default(EntityRef<Nom_Terapias>);
			_PacientesBM = default(EntityRef<PacientesBM>);
		}
		
		/// <summary>
		/// Identity key filled by the database; AutoSync.OnInsert reads the new value back after
		/// insert, so a new object holds 0 until it is submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdTerapia", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int IdTerapia {
			get {
				return this._IdTerapia;
			}
			set {
				// An equal value returns early, so it raises no events and marks nothing as
				// changed.
				if ((this._IdTerapia != value)) {
					this.SendPropertyChanging();
					this._IdTerapia = value;
					this.SendPropertyChanged("IdTerapia");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fecha", DbType="DateTime")]
		public System.Nullable<System.DateTime> Fecha {
			get {
				return this._Fecha;
			}
			set {
				// Lifted nullable comparison: null against a date counts as a change, null against
				// null does not.
				if ((this._Fecha != value)) {
					this.SendPropertyChanging();
					this._Fecha = value;
					this.SendPropertyChanged("Fecha");
				}
			}
		}
		
		/// <summary>
		/// Required column that mirrors the key of the PacientesBM parent.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdPaciente", DbType="Int NOT NULL")]
		public int IdPaciente {
			get {
				return this._IdPaciente;
			}
			set {
				if ((this._IdPaciente != value)) {
					// Once the PacientesBM reference is loaded or assigned, the key may change
					// only through that reference, and writing it here throws
					// ForeignKeyReferenceAlreadyHasValueException.
					if (this._PacientesBM.HasLoadedOrAssignedValue) {
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._IdPaciente = value;
					this.SendPropertyChanged("IdPaciente");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdExperimento", DbType="Int NOT NULL")]
		public int IdExperimento {
			get {
				return this._IdExperimento;
			}
			set {
				if ((this._IdExperimento != value)) {
					this.SendPropertyChanging();
					this._IdExperimento = value;
					this.SendPropertyChanged("IdExperimento");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Dificultad", DbType="Int")]
		public System.Nullable<int> Dificultad {
			get {
				return this._Dificultad;
			}
			set {
				if ((this._Dificultad != value)) {
					this.SendPropertyChanging();
					this._Dificultad = value;
					this.SendPropertyChanged("Dificultad");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoTerapia", DbType="Int")]
		public System.Nullable<int> TipoTerapia {
			get {
				return this._TipoTerapia;
			}
			set {
				if ((this._TipoTerapia != value)) {
					// Same rule as IdPaciente, tied to the Nom_Terapias reference.
					if (this._Nom_Terapias.HasLoadedOrAssignedValue) {
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TipoTerapia = value;
					this.SendPropertyChanged("TipoTerapia");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Completada", DbType="Bit")]
		public System.Nullable<bool> Completada {
			get {
				return this._Completada;
			}
			set {
				if ((this._Completada != value)) {
					this.SendPropertyChanging();
					this._Completada = value;
					this.SendPropertyChanged("Completada");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Observaciones", DbType="VarChar(250)")]
		public string Observaciones {
			get {
				return this._Observaciones;
			}
			set {
				if ((this._Observaciones != value)) {
					this.SendPropertyChanging();
					this._Observaciones = value;
					this.SendPropertyChanged("Observaciones");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MarcadorBuenas", DbType="Int")]
		public System.Nullable<int> MarcadorBuenas {
			get {
				return this._MarcadorBuenas;
			}
			set {
				if ((this._MarcadorBuenas != value)) {
					this.SendPropertyChanging();
					this._MarcadorBuenas = value;
					this.SendPropertyChanged("MarcadorBuenas");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MarcadorMalas", DbType="Int")]
		public System.Nullable<int> MarcadorMalas {
			get {
				return this._MarcadorMalas;
			}
			set {
				if ((this._MarcadorMalas != value)) {
					this.SendPropertyChanging();
					this._MarcadorMalas = value;
					this.SendPropertyChanged("MarcadorMalas");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MarcadorTotal", DbType="Int")]
		public System.Nullable<int> MarcadorTotal {
			get {
				return this._MarcadorTotal;
			}
			set {
				if ((this._MarcadorTotal != value)) {
					this.SendPropertyChanging();
					this._MarcadorTotal = value;
					this.SendPropertyChanged("MarcadorTotal");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NivelResistencia", DbType="Int")]
		public System.Nullable<int> NivelResistencia {
			get {
				return this._NivelResistencia;
			}
			set {
				if ((this._NivelResistencia != value)) {
					this.SendPropertyChanging();
					this._NivelResistencia = value;
					this.SendPropertyChanged("NivelResistencia");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdentificadorTratamiento", DbType="NVarChar(50)")]
		public string IdentificadorTratamiento {
			get {
				return this._IdentificadorTratamiento;
			}
			set {
				if ((this._IdentificadorTratamiento != value)) {
					this.SendPropertyChanging();
					this._IdentificadorTratamiento = value;
					this.SendPropertyChanged("IdentificadorTratamiento");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NumeroSesion", DbType="Int")]
		public System.Nullable<int> NumeroSesion {
			get {
				return this._NumeroSesion;
			}
			set {
				if ((this._NumeroSesion != value)) {
					this.SendPropertyChanging();
					this._NumeroSesion = value;
					this.SendPropertyChanged("NumeroSesion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NumeroEjercicio", DbType="Int")]
		public System.Nullable<int> NumeroEjercicio {
			get {
				return this._NumeroEjercicio;
			}
			set {
				if ((this._NumeroEjercicio != value)) {
					this.SendPropertyChanging();
					this._NumeroEjercicio = value;
					this.SendPropertyChanged("NumeroEjercicio");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NumeroCiclo", DbType="Int")]
		public System.Nullable<int> NumeroCiclo {
			get {
				return this._NumeroCiclo;
			}
			set {
				if ((this._NumeroCiclo != value)) {
					this.SendPropertyChanging();
					this._NumeroCiclo = value;
					this.SendPropertyChanged("NumeroCiclo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TiempoInterestimular", DbType="Int")]
		public System.Nullable<int> TiempoInterestimular {
			get {
				return this._TiempoInterestimular;
			}
			set {
				if ((this._TiempoInterestimular != value)) {
					this.SendPropertyChanging();
					this._TiempoInterestimular = value;
					this.SendPropertyChanged("TiempoInterestimular");
				}
			}
		}
		
		/// <summary>
		/// Children whose IdTerapia equals this therapy's IdTerapia.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TerapiaBM_HR", Storage="_HR", ThisKey="IdTerapia", OtherKey="IdTerapia")]
		public EntitySet<HR> HR {
			get {
				return this._HR;
			}
			set {
				// Assign replaces the contents of the existing EntitySet, so its attach and detach
				// callbacks stay in place.
				this._HR.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TerapiaBM_Muestra", Storage="_Muestra", ThisKey="IdTerapia", OtherKey="IdTerapia")]
		public EntitySet<Muestra> Muestra {
			get {
				return this._Muestra;
			}
			set {
				this._Muestra.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TerapiaBM_SAM", Storage="_SAM", ThisKey="IdTerapia", OtherKey="IdTerapia")]
		public EntitySet<SAM> SAM {
			get {
				return this._SAM;
			}
			set {
				this._SAM.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TerapiaBM_Pleth", Storage="_Pleth", ThisKey="IdTerapia", OtherKey="IdTerapia")]
		public EntitySet<Pleth> Pleth {
			get {
				return this._Pleth;
			}
			set {
				this._Pleth.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TerapiaBM_Signals", Storage="_Signals", ThisKey="IdTerapia", OtherKey="IdTerapia")]
		public EntitySet<Signals> Signals {
			get {
				return this._Signals;
			}
			set {
				this._Signals.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TerapiaBM_SpO2", Storage="_SpO2", ThisKey="IdTerapia", OtherKey="IdTerapia")]
		public EntitySet<SpO2> SpO2 {
			get {
				return this._SpO2;
			}
			set {
				this._SpO2.Assign(value);
			}
		}
		
		/// <summary>
		/// Foreign-key side of the link from TipoTerapia to Nom_Terapias.IdNombres.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Nom_Terapias_TerapiaBM", Storage="_Nom_Terapias", ThisKey="TipoTerapia", OtherKey="IdNombres", IsForeignKey=true)]
		public Nom_Terapias Nom_Terapias {
			get {
				return this._Nom_Terapias.Entity;
			}
			set {
				Nom_Terapias previousValue = this._Nom_Terapias.Entity;
				// The second test lets the first assignment through even when it equals the
				// current unloaded value, such as null on a new object, so the reference becomes
				// assigned.
				if (((previousValue != value) 
							|| (this._Nom_Terapias.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						// The reference is cleared before this object leaves the old parent's
						// collection, so a callback into this setter with null finds nothing left
						// to change.
						this._Nom_Terapias.Entity = null;
						previousValue.TerapiaBM.Remove(this);
					}
					this._Nom_Terapias.Entity = value;
					if ((value != null)) {
						// Entity already holds value when this object joins the new collection, so
						// a callback with the same parent does nothing.
						value.TerapiaBM.Add(this);
						// The field is written directly, bypassing the TipoTerapia setter that
						// would throw now that the reference is assigned; a null parent leaves
						// TipoTerapia null.
						this._TipoTerapia = value.IdNombres;
					}
					else {
						this._TipoTerapia = default(Nullable<int>);
					}
					this.SendPropertyChanged("Nom_Terapias");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="PacientesBM_TerapiaBM", Storage="_PacientesBM", ThisKey="IdPaciente", OtherKey="IdPaciente", IsForeignKey=true)]
		public PacientesBM PacientesBM {
			get {
				return this._PacientesBM.Entity;
			}
			set {
				PacientesBM previousValue = this._PacientesBM.Entity;
				if (((previousValue != value) 
							|| (this._PacientesBM.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._PacientesBM.Entity = null;
						previousValue.TerapiaBM.Remove(this);
					}
					this._PacientesBM.Entity = value;
					if ((value != null)) {
						value.TerapiaBM.Add(this);
						this._IdPaciente = value.IdPaciente;
					}
					else {
						// IdPaciente is a non-nullable int, so clearing the patient reference sets
						// it to 0, not null.
						this._IdPaciente = default(int);
					}
					this.SendPropertyChanged("PacientesBM");
				}
			}
		}
		
        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging() {
			// With no handlers attached, for example on an object outside any DataContext, the
			// event is simply not raised.
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName) {
			if ((this.PropertyChanged != null)) {
				// Unlike PropertyChanging, this event names the property, so each call builds new
				// arguments.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Called when an HR child is added: this parent first reports a pending change, then the
		/// child's TerapiaBM reference is pointed at this therapy.
		/// </summary>
		private void attach_HR(HR entity) {
			this.SendPropertyChanging();
			entity.TerapiaBM = this;
		}
		
		/// <summary>
		/// Called on removal: the child's reference is set to null.
		/// </summary>
		private void detach_HR(HR entity) {
			this.SendPropertyChanging();
			entity.TerapiaBM = null;
		}
		
		/// <summary>
		/// The same attach and detach pair follows for Muestra, SAM, Pleth, Signals and SpO2.
		/// </summary>
		private void attach_Muestra(Muestra entity) {
			this.SendPropertyChanging();
			entity.TerapiaBM = this;
		}
		
		private void detach_Muestra(Muestra entity) {
			this.SendPropertyChanging();
			entity.TerapiaBM = null;
		}
		
		private void attach_SAM(SAM entity) {
			this.SendPropertyChanging();
			entity.TerapiaBM = this;
		}
		
		private void detach_SAM(SAM entity) {
			this.SendPropertyChanging();
			entity.TerapiaBM = null;
		}
		
		private void attach_Pleth(Pleth entity) {
			this.SendPropertyChanging();
			entity.TerapiaBM = this;
		}
		
		private void detach_Pleth(Pleth entity) {
			this.SendPropertyChanging();
			entity.TerapiaBM = null;
		}
		
		private void attach_Signals(Signals entity) {
			this.SendPropertyChanging();
			entity.TerapiaBM = this;
		}
		
		private void detach_Signals(Signals entity) {
			this.SendPropertyChanging();
			entity.TerapiaBM = null;
		}
		
		private void attach_SpO2(SpO2 entity) {
			this.SendPropertyChanging();
			entity.TerapiaBM = this;
		}
		
		private void detach_SpO2(SpO2 entity) {
			this.SendPropertyChanging();
			entity.TerapiaBM = null;
		}
	}

	/// <summary>
	/// Mapping of dbo.TPrueba, an id and a short description, with the same change-notification
	/// pattern as TerapiaBM and no associations.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.TPrueba")]
	public class TPrueba : INotifyPropertyChanging, INotifyPropertyChanged{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private string _Descripcion;
		
		public TPrueba() {
		}
		
		/// <summary>
		/// The key is not generated by the database, so ID must be set before insert; two new rows
		/// left at the default 0 would share a key.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int ID {
			get {
				return this._ID;
			}
			set {
				if ((this._ID != value)) {
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		/// <summary>
		/// NChar(10) is fixed-length, so SQL Server pads shorter stored text with spaces to 10
		/// characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Descripcion", DbType="NChar(10)")]
		public string Descripcion {
			get {
				return this._Descripcion;
			}
			set {
				if ((this._Descripcion != value)) {
					this.SendPropertyChanging();
					this._Descripcion = value;
					this.SendPropertyChanged("Descripcion");
				}
			}
		}
		
        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Same null-checked raise with the shared empty arguments as in TerapiaBM.
		/// </summary>
		protected virtual void SendPropertyChanging() {
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName) {
			if ((this.PropertyChanged != null)) {
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
