-- Schema of data\base\local.sdf (ModuleConnect selector 3, LOCAL_DATABASE): the CNES/team/device tree,
-- the desktop's admin users, the mobile users and their devices, and the attendances (form_instancia/form_valor).
-- First admin user: login admin, password admin (FormLogin compares usuario_local.senha as plain text).
-- Dates are text in the form yyyyMMdd HH:mm:ss.

CREATE TABLE mob_cnes (id INTEGER PRIMARY KEY AUTOINCREMENT, num_cnes TEXT, descricao_cnes TEXT, co_ibge TEXT, uf TEXT, municipio TEXT);

CREATE TABLE mob_equipe (id_equipe INTEGER PRIMARY KEY AUTOINCREMENT, cnes_pai TEXT, nome_equipe TEXT, tipo_equipe TEXT, co_equipe TEXT);

CREATE TABLE mob_emad_emap (id_equipe_emad TEXT, id_equipe_emap TEXT, cnes_pai TEXT);

CREATE TABLE mob_dispositivo (cnes_pai TEXT, id_equipe INTEGER, serial_equip TEXT, co_equipe TEXT);

CREATE TABLE usuario_local (id INTEGER PRIMARY KEY AUTOINCREMENT, nome_completo TEXT, email TEXT, login TEXT, senha TEXT);

CREATE TABLE usuario_mobile (id INTEGER PRIMARY KEY AUTOINCREMENT, nome_completo TEXT, email TEXT, login TEXT, senha TEXT, cns TEXT, cbo TEXT);

CREATE TABLE usuario_mobile_vinculado (id_user_mobile INTEGER, serial_equip TEXT);

CREATE TABLE form_instancia (id INTEGER PRIMARY KEY AUTOINCREMENT, id_server INTEGER, dh_criacao TEXT, dh_alteracao TEXT, enviado INTEGER,
    latitude TEXT, longitude TEXT, descricao TEXT, identificacao TEXT, status INTEGER, usuario_id INTEGER, container_id INTEGER,
    co_equipe TEXT, cnes TEXT, competencia TEXT, equipamento TEXT);

CREATE TABLE form_valor (id INTEGER PRIMARY KEY AUTOINCREMENT, valor TEXT, dh_criacao TEXT, dh_alteracao TEXT, linha INTEGER,
    instancia_id INTEGER, componente_id INTEGER, container_id INTEGER, container_repetivel_id INTEGER, titulo_container TEXT, titulo_componente TEXT);

CREATE TABLE arquivos_sincronizados (id_situacao TEXT, qtd_questionarios INTEGER);

INSERT INTO usuario_local (nome_completo, email, login, senha) VALUES ('Administrador', '', 'admin', 'admin');
