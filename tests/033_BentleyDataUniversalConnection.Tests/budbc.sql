-- The test database of part 033: the two Oracle dictionary views the Oracle connection reads, over information_schema.
CREATE OR REPLACE VIEW user_tables AS
    SELECT table_name::varchar(128) AS table_name
    FROM information_schema.tables
    WHERE table_schema = current_schema() AND table_type = 'BASE TABLE';

CREATE OR REPLACE VIEW user_tab_columns AS
    SELECT table_name::varchar(128) AS table_name,
           column_name::varchar(128) AS column_name,
           (CASE WHEN data_type IN ('character varying', 'text') THEN 'VARCHAR2'
                 WHEN data_type = 'character' THEN 'CHAR'
                 WHEN data_type IN ('smallint', 'integer', 'bigint', 'numeric') THEN 'NUMBER'
                 WHEN data_type IN ('real', 'double precision') THEN 'FLOAT'
                 WHEN data_type = 'date' THEN 'DATE'
                 WHEN data_type LIKE 'timestamp%' THEN 'TIMESTAMP(6)'
                 ELSE upper(data_type) END)::varchar(128) AS data_type,
           (CASE WHEN data_type IN ('character varying', 'character') THEN character_maximum_length
                 WHEN data_type = 'text' THEN 4000
                 WHEN data_type IN ('date') OR data_type LIKE 'timestamp%' THEN 7
                 ELSE 22 END) AS data_length,
           (CASE WHEN data_type IN ('numeric', 'real', 'double precision') THEN numeric_precision END) AS data_precision,
           (CASE WHEN data_type IN ('smallint', 'integer', 'bigint') THEN 0 ELSE numeric_scale END) AS data_scale,
           (CASE is_nullable WHEN 'YES' THEN 'Y' ELSE 'N' END)::char(1) AS nullable
    FROM information_schema.columns
    WHERE table_schema = current_schema();
