-- Sample data for the stand-in host: run in each sample database with psql -v region=...
drop schema if exists retail cascade;
drop schema if exists wholesale cascade;
create schema retail;
create schema wholesale;
create table retail.customers (id int primary key, name text, city text);
create table retail.orders (id int primary key, customer_id int, amount numeric(10,2), status text);
create table retail.returns (id int primary key, order_id int, reason text);
create table wholesale.customers (id int primary key, name text, city text);
create table wholesale.orders (id int primary key, customer_id int, amount numeric(10,2), status text);
insert into retail.customers values (1, :'region' || ' Corner Shop', 'Springfield'), (2, 'Anna Berg', 'Shelbyville'), (3, 'Tom Lee', 'Springfield');
insert into retail.orders values (1, 1, 120.50, 'open'), (2, 2, 35.00, 'shipped'), (3, 3, 980.00, 'open'), (4, 1, 15.25, 'cancelled');
insert into wholesale.customers values (1, :'region' || ' Traders Ltd', 'Capital City'), (2, 'Bulk Goods Inc', 'Ogdenville');
insert into wholesale.orders values (1, 1, 12500.00, 'shipped'), (2, 2, 8300.00, 'open');
