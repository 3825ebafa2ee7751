/*
 * Maps each row of dbo.Pleth, a time-stamped integer sample linked by IdTerapia to one TerapiaBM.
 * Column setters raise the changing and changed events only on a real change. The TerapiaBM
 * reference and the IdTerapia key are kept in step. Once the reference is loaded or assigned, the
 * key can change only by assigning TerapiaBM, which also moves this row between the old and new
 * parents' Pleth collections.
 */
namespace TFG_señales
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;
	
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Pleth")]
	public class Pleth : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _IdSignal;

		private int _IdTerapia;

		private System.Nullable<System.DateTime> _xPleth;
		
		private System.Nullable<int> _valor_Pleth;
		
		private EntityRef<TerapiaBM> _TerapiaBM;

		public Pleth()
		{
			// An empty EntityRef reports no loaded or assigned value, so IdTerapia can be set
			// directly until the reference is loaded or assigned.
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
					// Once a parent object is held, changing only the key would make the key and
					// reference disagree, so it throws; assign TerapiaBM instead.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_xPleth", DbType="DateTime")]
		public System.Nullable<System.DateTime> xPleth
		{
			get
			{
				return this._xPleth;
			}
			set
			{
				if ((this._xPleth != value))
				{
					this.SendPropertyChanging();
					this._xPleth = value;
					this.SendPropertyChanged("xPleth");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_valor_Pleth", DbType="Int")]
		public System.Nullable<int> valor_Pleth
		{
			get
			{
				return this._valor_Pleth;
			}
			set
			{
				if ((this._valor_Pleth != value))
				{
					this.SendPropertyChanging();
					this._valor_Pleth = value;
					this.SendPropertyChanged("valor_Pleth");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TerapiaBM_Pleth", Storage="_TerapiaBM", ThisKey="IdTerapia", OtherKey="IdTerapia", IsForeignKey=true)]
		public TerapiaBM TerapiaBM
		{
			get
			{
				return this._TerapiaBM.Entity;
			}
			set
			{
				TerapiaBM previousValue = this._TerapiaBM.Entity;
				// The second test lets an assignment run even when the value is unchanged, for
				// example null onto a never-loaded reference, so the reference becomes marked as
				// assigned.
				if (((previousValue != value) 
							|| (this._TerapiaBM.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before removal, so if removal leads back into
						// this setter, the nested call finds null equal to null on an assigned
						// reference and does nothing.
						this._TerapiaBM.Entity = null;
						previousValue.Pleth.Remove(this);
					}
					this._TerapiaBM.Entity = value;
					if ((value != null))
					{
						value.Pleth.Add(this);
						// Copies the parent's key, so a parent with IdTerapia 7 leaves 7 in the
						// column written on submission.
						this._IdTerapia = value.IdTerapia;
					}
					else
					{
						// The column is a non-nullable int, so losing the parent sets the key to 0
						// rather than null.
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
