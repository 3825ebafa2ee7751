/*
 * Maps each row of dbo.Signals, holding three decimal readings and a Tiempo value, linked by
 * IdTerapia to a TerapiaBM. Setters raise the changing and changed events only when a value really
 * changes. Unlike the Pleth and SpO2 rows, the key is not generated by the database, and the
 * therapy link is nullable, so a row can exist without a parent. The TerapiaBM setter keeps the
 * key, the reference and the parent's Signals collection consistent.
 */
namespace TFG_señales
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;
	
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Signals")]
	public class Signals : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Reused for every PropertyChanging event; the empty name says only that something on this
		/// row is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _IdSignal;
		
		private System.Nullable<decimal> _Ecg;
		
		private System.Nullable<decimal> _Scr;
		
		private System.Nullable<decimal> _Skt;
		
		private System.Nullable<int> _IdTerapia;
		
		private System.Nullable<long> _Tiempo;
		
		private EntityRef<TerapiaBM> _TerapiaBM;

		public Signals()
		{
			// Starts with no loaded or assigned parent, which is what allows IdTerapia to be set
			// directly.
			this._TerapiaBM = default(EntityRef<TerapiaBM>);
		}
		
		/// <summary>
		/// Without IsDbGenerated, the value set here is the one inserted, so the caller must choose
		/// unique keys; new objects all start at 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdSignal", DbType="BigInt NOT NULL", IsPrimaryKey=true)]
		public long IdSignal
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
		
		/// <summary>
		/// Decimal(18,6) keeps 6 digits after the point and at most 12 before it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ecg", DbType="Decimal(18,6)")]
		public System.Nullable<decimal> Ecg
		{
			get
			{
				return this._Ecg;
			}
			set
			{
				if ((this._Ecg != value))
				{
					this.SendPropertyChanging();
					this._Ecg = value;
					this.SendPropertyChanged("Ecg");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Scr", DbType="Decimal(18,6)")]
		public System.Nullable<decimal> Scr
		{
			get
			{
				return this._Scr;
			}
			set
			{
				if ((this._Scr != value))
				{
					this.SendPropertyChanging();
					this._Scr = value;
					this.SendPropertyChanged("Scr");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Skt", DbType="Decimal(18,6)")]
		public System.Nullable<decimal> Skt
		{
			get
			{
				return this._Skt;
			}
			set
			{
				if ((this._Skt != value))
				{
					this.SendPropertyChanging();
					this._Skt = value;
					this.SendPropertyChanged("Skt");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdTerapia", DbType="Int")]
		public System.Nullable<int> IdTerapia
		{
			get
			{
				return this._IdTerapia;
			}
			set
			{
				if ((this._IdTerapia != value))
				{
					// Changing the key while a parent object is held would split the key from the
					// reference, so it throws and the reference must be assigned instead.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tiempo", DbType="BigInt")]
		public System.Nullable<long> Tiempo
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TerapiaBM_Signals", Storage="_TerapiaBM", ThisKey="IdTerapia", OtherKey="IdTerapia", IsForeignKey=true)]
		public TerapiaBM TerapiaBM
		{
			get
			{
				return this._TerapiaBM.Entity;
			}
			set
			{
				TerapiaBM previousValue = this._TerapiaBM.Entity;
				// The second test lets an assignment of the current value still run when the
				// reference has never been loaded or assigned, marking it assigned.
				if (((previousValue != value) 
							|| (this._TerapiaBM.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing first means a re-entry into this setter during the removal sees
						// the reference already null and stops.
						this._TerapiaBM.Entity = null;
						previousValue.Signals.Remove(this);
					}
					this._TerapiaBM.Entity = value;
					if ((value != null))
					{
						value.Signals.Add(this);
						// Takes the key from the new parent, so the row is saved under that
						// therapy's IdTerapia.
						this._IdTerapia = value.IdTerapia;
					}
					else
					{
						// Because the column is nullable, removing the parent leaves IdTerapia
						// null, so the row has no therapy rather than pointing at 0.
						this._IdTerapia = default(Nullable<int>);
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
}
