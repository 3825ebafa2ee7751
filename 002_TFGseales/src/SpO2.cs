/*
 * Maps each row of dbo.SpO2, a time-stamped integer sample linked by IdTerapia to one TerapiaBM.
 * Setters raise the changing and changed events only when a value really changes. The TerapiaBM
 * setter keeps the key, the reference and the parent's SpO2 collection in step. A directly set key
 * is refused once a parent object is held.
 */
namespace TFG_señales
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;
	
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.SpO2")]
	public class SpO2 : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared args object with an empty name serves every PropertyChanging event.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _IdSignal;

		private int _IdTerapia;

		private System.Nullable<System.DateTime> _xSpO2;
		
		private System.Nullable<int> _valor_SpO2;
		
		private EntityRef<TerapiaBM> _TerapiaBM;
		
		public SpO2()
		{
			// With nothing loaded or assigned yet, IdTerapia may still be set directly.
			this._TerapiaBM = default(EntityRef<TerapiaBM>);
		}
		
		/// <summary>
		/// Identity key: the database supplies it on insert and AutoSync copies it back, so it is 0
		/// before submission.
		/// </summary>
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
					// Throws rather than let the key diverge from a held parent; assign TerapiaBM
					// to move the row.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_xSpO2", DbType="DateTime")]
		public System.Nullable<System.DateTime> xSpO2
		{
			get
			{
				return this._xSpO2;
			}
			set
			{
				if ((this._xSpO2 != value))
				{
					this.SendPropertyChanging();
					this._xSpO2 = value;
					this.SendPropertyChanged("xSpO2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_valor_SpO2", DbType="Int")]
		public System.Nullable<int> valor_SpO2
		{
			get
			{
				return this._valor_SpO2;
			}
			set
			{
				if ((this._valor_SpO2 != value))
				{
					this.SendPropertyChanging();
					this._valor_SpO2 = value;
					this.SendPropertyChanged("valor_SpO2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TerapiaBM_SpO2", Storage="_TerapiaBM", ThisKey="IdTerapia", OtherKey="IdTerapia", IsForeignKey=true)]
		public TerapiaBM TerapiaBM
		{
			get
			{
				return this._TerapiaBM.Entity;
			}
			set
			{
				TerapiaBM previousValue = this._TerapiaBM.Entity;
				// The second test makes even an unchanged assignment run on a never-loaded
				// reference, recording it as assigned.
				if (((previousValue != value) 
							|| (this._TerapiaBM.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Nulling the reference before removal stops any re-entry into this setter
						// from repeating the move.
						this._TerapiaBM.Entity = null;
						previousValue.SpO2.Remove(this);
					}
					this._TerapiaBM.Entity = value;
					if ((value != null))
					{
						value.SpO2.Add(this);
						// Assigning a parent whose IdTerapia is 12 stores 12 here, matching the
						// column to the new parent.
						this._IdTerapia = value.IdTerapia;
					}
					else
					{
						// The key column is a non-nullable int, so a null parent leaves 0.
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
}
